/*
 * Builds a one-line title for an article on a storage place: its count as "N x", then an optional
 * charge text, an optional Mhd date text and optional dimensions, joined by spaces. The details
 * text is always empty.
 */
using System.Collections.Generic;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Generic;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Utils;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Components
{
    public class MhdChargeCombinationViewModel<TArtikel> : PreviewModel<TArtikel> where TArtikel : ArtikelAufWarenLagerPlatzItem
    {
        public MhdChargeCombinationViewModel(IBaseViewModelParams parameters, TArtikel artikel) : base(parameters, artikel)
        {
        }

        /// <summary>
        /// Passes a null article, for which GetTitle returns an empty string.
        /// </summary>
        public MhdChargeCombinationViewModel(IBaseViewModelParams parameters) : this(parameters, null)
        {
        }

        protected override string GetDetails()
        {
            return string.Empty;
        }

        protected override string GetTitle()
        {
            if (DefinedModel == null)
                return string.Empty;

            // The count is derived by MengenUtils from the current piece count and quantity, then
            // formatted like any other quantity.
            var anzahl = MengenUtils.GetAnzahl(DefinedModel.StueckzahlAktuell, DefinedModel.MengeAktuell);
            var anzahlText = MengeFormatter.FormatMenge(anzahl);
            var items = new List<string> { $"{anzahlText} x" };

            if (!string.IsNullOrEmpty(DefinedModel.ChargeNummer))
            {
                var chargeText = LocalizationProvider.Localize("ArtikelEingabe_MhdChargeCombination_Charge", DefinedModel.ChargeNummer);
                items.Add(chargeText);
            }

            // Year 1 is the year of an unset DateTime, so such a date is left out of the title.
            if (DefinedModel.Mhd.Year > 1)
            {
                var dateText = DateTimeFormatter.ToShortDate(DefinedModel.Mhd);
                var mhdText = LocalizationProvider.Localize("ArtikelEingabe_MhdChargeCombination_Mhd", dateText);
                items.Add(mhdText);
            }

            if (!string.IsNullOrEmpty(DefinedModel.Dimensionen))
                items.Add(DefinedModel.Dimensionen);

            return string.Join(" ", items);
        }
    }
}
