/*
 * Builds a row for a storage place that holds an article. The title combines the formatted
 * quantity on the place with the place name, and the details combine the place type and status.
 * Both texts are built once at construction. The row then watches its model and rebuilds the title
 * on the main thread whenever the model's children change. Disposing the row removes that handler.
 */
namespace CYLATRO.WMS.MobileApp.ViewModel.Info.BaseViewModels
{
    using CYLATRO.MobileApp.Shared.Core.Localization;
    using CYLATRO.MobileApp.Shared.Core.ViewModel.Generic;
    using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
    using CYLATRO.WMS.MobileApp.ViewModel.Base;
    using CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;
    using System;
    using System.ComponentModel;

    public class WarenLagerPlatzArtikelViewModel : PreviewModel<GroupedWarenLagerPlatzArtikelWithMhdCharge>
    {
        private readonly IWarenLagerPlatzStatusFormatter _warenLagerPlatzStatusFormatter;
        private readonly IWarenLagerPlatzTypFormatter _warenLagerPlatzTypFormatter;
        private readonly IMengeFormatter _mengeFormatter;

        public WarenLagerPlatzArtikelViewModel(
            IBaseViewModelParams parameters,
            GroupedWarenLagerPlatzArtikelWithMhdCharge warenLagerPlatzArtikel,
            IWarenLagerPlatzStatusFormatter warenLagerPlatzStatusFormatter,
            IWarenLagerPlatzTypFormatter warenLagerPlatzTypFormatter,
            IMengeFormatter mengeFormatter)
            : base(parameters, warenLagerPlatzArtikel)
        {
            this._warenLagerPlatzStatusFormatter = warenLagerPlatzStatusFormatter ?? throw new ArgumentNullException(nameof(warenLagerPlatzStatusFormatter));
            this._warenLagerPlatzTypFormatter = warenLagerPlatzTypFormatter ?? throw new ArgumentNullException(nameof(warenLagerPlatzTypFormatter));
            this._mengeFormatter = mengeFormatter ?? throw new ArgumentNullException(nameof(mengeFormatter));

            // Title and details are built only after the formatters are stored, because both
            // getters use them.
            this.UpdateTitle();
            this.UpdateDetails();

            this.DefinedModel.PropertyChanged += this.DefinedModel_PropertyChanged;
        }

        /// <inheritdoc />
        protected override void Dispose(bool disposing)
        {
            if (this.DefinedModel != null)
            {
                // Unhooks from the model so it no longer holds a reference to this row after
                // disposal.
                this.DefinedModel.PropertyChanged -= this.DefinedModel_PropertyChanged;
            }

            base.Dispose(disposing);
        }

        /// <inheritdoc />
        protected override string GetDetails()
        {
            var status = this._warenLagerPlatzStatusFormatter?.FormatEnum(this.DefinedModel.Status);
            // The type text and the status text are joined as "type - status".
            return this._warenLagerPlatzTypFormatter?.FormatEnum(this.DefinedModel.Typ) + " - " + status;
        }

        /// <inheritdoc />
        protected override string GetTitle()
        {
            // The formatter combines the current and reserved counts into one amount text for the
            // title.
            var amount = this._mengeFormatter?.FormatMengeAufPlatz(this.DefinedModel.AnzahlAktuell, this.DefinedModel.AnzahlReserviert);
            return this.LocalizationProvider.Localize("Info_Artikel_Lagerplatz_Platz_Menge_Title", amount, this.DefinedModel.Name);
        }

        /// <summary>
        ///  We must be able to react on the children property changed event.
        ///  the child can be appended after the initial update for this platzartikel.
        /// </summary>
        private void DefinedModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals(nameof(this.DefinedModel.Children)))
            {
                // The rebuild is dispatched to the main thread, whatever thread raised the event.
                // Only the title is refreshed; the details stay as first built.
                this.MainThreadDispatcher.Invoke(() => this.UpdateTitle());
            }
        }
    }
}
