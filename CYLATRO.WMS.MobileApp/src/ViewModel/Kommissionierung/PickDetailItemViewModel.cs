/*
 * One key/value row in the pick detail list. Both setters go through Set, so the base view model
 * handles the change.
 */
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Kommissionierung
{
    public class PickDetailItemViewModel : BaseViewModel
    {
        private string _value;
        private string _key;

        public PickDetailItemViewModel(IBaseViewModelParams parameters)
            : base(parameters)
        {
        }

        public string Key
        {
            get => _key;
            set => Set(ref _key, value);
        }

        public string Value
        {
            get => _value;
            set => Set(ref _value, value);
        }
    }
}
