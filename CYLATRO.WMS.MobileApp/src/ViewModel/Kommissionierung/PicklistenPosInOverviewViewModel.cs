/*
 * A row for one pick list position in an overview. It shows the place name as text, "formatted
 * pick quantity x article number" as detail, and whether the position counts as picked. Everything
 * is computed once in the constructor.
 */
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Kommissionierung
{
    public class PicklistenPosInOverviewViewModel : BaseViewModel
    {
        private readonly IMengeFormatter _mengeFormatter;

        public PicklistenPosInOverviewViewModel(
            IBaseViewModelParams parameters,
            PicklistenPosInUebersicht picklistenPosInUebersicht,
            IMengeFormatter mengeFormatter)
            : base(parameters)
        {
            PicklistenPosInUebersicht = picklistenPosInUebersicht
                ?? throw new System.ArgumentNullException(nameof(picklistenPosInUebersicht));
            _mengeFormatter = mengeFormatter
                ?? throw new System.ArgumentNullException(nameof(mengeFormatter));

            // Also hands the same object to the base view model's Model.
            Model = picklistenPosInUebersicht;

            var model = PicklistenPosInUebersicht;
            Text = model.WarenLagerPlatzName;

            var pickMenge = _mengeFormatter.FormatMenge(model.PickMenge);
            // For a pick quantity formatted as "3" and article number "A-100", this gives "3 x
            // A-100".
            DetailText = pickMenge + " x " + model.ArtikelNummer;
            // Relies on the status enum ordering: every status at or after Gepickt
            // counts as picked.
            HasBeenPicked = model.Status >= PicklistenPositionStatus.Gepickt;
        }

        public PicklistenPosInUebersicht PicklistenPosInUebersicht { get; }

        public string Text { get; }

        public string DetailText { get; }

        public bool HasBeenPicked { get; }
    }
}
