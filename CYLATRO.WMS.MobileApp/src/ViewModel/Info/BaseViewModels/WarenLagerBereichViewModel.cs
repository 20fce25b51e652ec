/*
 * Wraps a storage area, showing its short code as the title and exposing the area as Model.
 */
namespace CYLATRO.WMS.MobileApp.ViewModel.Info.BaseViewModels
{
    using CYLATRO.WMS.MobileApp.Model.WarenLagerBereich;
    using CYLATRO.WMS.MobileApp.ViewModel.Base;

    public class WarenLagerBereichViewModel : BaseViewModel
    {
        private WarenLagerBereich _warenLagerBereich;

        public WarenLagerBereichViewModel(IBaseViewModelParams parameters)
            : base(parameters)
        {
        }

        public string Title { get; set; }

        public WarenLagerBereich WarenLagerBereich
        {
            get
            {
                return this._warenLagerBereich;
            }

            set
            {
                // Only a different area updates Title and Model; assigning the same instance
                // changes nothing. Title is a plain property, so setting it raises no change event
                // of its own.
                if (this.Set(ref this._warenLagerBereich, value))
                {
                    this.Title = value.Kuerzel;
                    this.Model = value;
                }
            }
        }
    }
}
