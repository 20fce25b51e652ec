/*
 * A preview for one place of a pick list position. The title is the place name, the details are a
 * localized text holding the formatted pick quantity, and IsSelected is a notifying selection
 * flag.
 */
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Generic;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Kommissionierung
{
    public class PicklistenPosPlaetzeViewModel : PreviewModel<PicklistenPosPlaetze>
    {
        private readonly IMengeFormatter _mengeFormatter;
        private bool _isSelected;

        public PicklistenPosPlaetzeViewModel(
            IBaseViewModelParams parameters,
            PicklistenPosPlaetze picklistenPosInUebersicht,
            IMengeFormatter mengeFormatter)
            : base(parameters, picklistenPosInUebersicht)
        {
            _mengeFormatter = mengeFormatter
                ?? throw new System.ArgumentNullException(nameof(mengeFormatter));

            // Details are built here, after _mengeFormatter is assigned, so GetDetails sees the
            // formatter.
            UpdateDetails();
        }

        public bool IsSelected
        {
            get => _isSelected;
            set => Set(ref _isSelected, value);
        }

        protected override string GetDetails()
        {
            // The ?. means a null formatter passes null as the quantity argument instead of
            // throwing.
            var pickMenge = _mengeFormatter?.FormatMenge(DefinedModel.PickMenge);
            return LocalizationProvider.Localize("ParallelPick_PlatzPosItem_Detail", pickMenge);
        }

        protected override string GetTitle() => DefinedModel.Name;
    }
}
