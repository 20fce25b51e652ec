/*
 * Wraps one Zustand for the list, titled with its name and marked as the current condition while
 * it is selected.
 */
using CYLATRO.MobileApp.Shared.Core.ViewModel.Generic;
using CYLATRO.WMS.MobileApp.Model.Zustand;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Artikelzustand
{
    public class ZustandViewModel : PreviewModel<Zustand>
    {
        private bool _isSelected;

        public ZustandViewModel(IBaseViewModelParams parameters, Zustand zustand) : base(parameters, zustand)
        {
        }

        public bool IsSelected
        {
            get => this._isSelected;
            set
            {
                // Details are recomputed only when Set reports an actual change, so the "current"
                // text appears and disappears with the flag.
                if (this.Set(ref this._isSelected, value))
                {
                    this.UpdateDetails();
                }
            }
        }

        protected override string GetDetails()
        {
            if (!this.IsSelected)
            {
                return string.Empty;
            }

            return this.LocalizationProvider.Localize(nameof(Localization.Common.Localization.Artikelzustand_SelectZusnad_CurrendZustand));
        }

        protected override string GetTitle()
        {
            return this.DefinedModel.Name;
        }
    }
}
