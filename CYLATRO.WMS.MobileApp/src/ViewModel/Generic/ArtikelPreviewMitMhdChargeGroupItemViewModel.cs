/*
 * Builds one row under an article group for a single MHD/charge combination. The row has an empty
 * title. Its details line starts with the formatted quantity and "x", followed by the localized
 * charge, the localized best-before date and the dimensions, each added only when present and
 * joined by spaces. The list view model sets Parent to the article the row is grouped under.
 */
using System.Collections.Generic;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Generic;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Utils;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Generic
{
	public class ArtikelPreviewMitMhdChargeGroupItemViewModel<TArtikel> : PreviewModel<TArtikel> where TArtikel : ArtikelAufPlatzMitMhdChargen
	{
		public ArtikelPreviewMitMhdChargeGroupItemViewModel(IBaseViewModelParams parameters, TArtikel artikelAufPlatzMitMhdChargen)
			: base(parameters, artikelAufPlatzMitMhdChargen)
		{
			UpdateDetails();
		}

		public ArtikelAufPlatzMitMhdChargen Parent { get; set; }

		protected override string GetDetails()
		{
			// Without a formatter the details are the default string, null, rather than an empty
			// text.
			if (MengeFormatter == null)
				return default;

			var menge = MengenUtils.GetAnzahl(DefinedModel.StueckzahlAktuell, DefinedModel.MengeAktuell);
			var anzahlPlaetze = MengenUtils.GetAnzahl(DefinedModel.StueckzahlAufPickliste, DefinedModel.MengeAufPickliste);

			var formattedMenge = MengeFormatter.FormatMengeAufPlatz(menge, anzahlPlaetze);

			var detailStrings = new List<string> { formattedMenge + " x" };
			if (!string.IsNullOrEmpty(DefinedModel.ChargeNummer))
			{
				var localizedCharge =
					LocalizationProvider.Localize("ArtikelAufPlatz_MhdChargeCombination_Charge", DefinedModel.ChargeNummer);
				detailStrings.Add(localizedCharge);
			}

			// A year of 1 is treated as an unset date, as with DateTime.MinValue, so no MHD text
			// is added for it.
			if (DefinedModel.Mhd.Year > 1)
			{
				var formattedMhd = DateTimeFormatter.ToShortDate(DefinedModel.Mhd);
				var localizedMhd = LocalizationProvider.Localize("ArtikelAufPlatz_MhdChargeCombination_Mhd", formattedMhd);
				detailStrings.Add(localizedMhd);
			}

			if (!string.IsNullOrEmpty(DefinedModel.Dimensionen))
			{
				detailStrings.Add(DefinedModel.Dimensionen);
			}

			// Example: quantity text "5", charge "A1", no MHD and dimensions "20x30" give "5 x",
			// the localized charge text and "20x30", joined by single spaces.
			return string.Join(" ", detailStrings);
		}

		protected override string GetTitle()
		{
			return string.Empty;
		}
	}
}
