/*
 * Shows one PickBox as a preview item. The title combines the formatted order quantity with the
 * box place id, and the details show the order number. HasBeenPicked marks boxes whose status has
 * reached Gepickt.
 */
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Generic;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.RollendeKommissionierung
{
    /// <summary>
    /// Stellt eine PickBox mit Details dar
    /// </summary>
    public class PickBoxViewModel : PreviewModel<PickBox>
    {
        private readonly IMengeFormatter _mengeFormatter;

        public PickBoxViewModel(
            IBaseViewModelParams parameters,
            PickBox pickBox,
            IMengeFormatter mengeFormatter) : base(parameters, pickBox)
        {
            _mengeFormatter = mengeFormatter ?? throw new System.ArgumentNullException(nameof(mengeFormatter));

            DefinedModel = pickBox;

            // True for Gepickt and for every status whose enum value is greater. Only statuses
            // below Gepickt give false.
            HasBeenPicked = !(pickBox.Status < PicklistenPositionStatus.Gepickt);
        }

        public bool HasBeenPicked { get; }

        #region Methoden

        /// <inheritdoc />
        protected override string GetDetails()
        {
            // A missing order number shows as an empty text instead of null.
            return DefinedModel.AuftragNr ?? "";
        }

        /// <inheritdoc />
        protected override string GetTitle()
        {
            var menge = _mengeFormatter?.FormatMenge(DefinedModel.AuftragMenge);
            return LocalizationProvider.Localize("RollendeKommissionierung_PickBoxView_Title", menge, DefinedModel.BoxPlatzId);
        }

        #endregion Methoden
    }
}
