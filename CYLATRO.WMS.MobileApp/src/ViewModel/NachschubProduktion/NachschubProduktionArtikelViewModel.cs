/*
 * Wraps one replenishment article for display. It keeps the pick-cart count and target-place
 * count, each with its own formatted text, marks the entry done and dims its image once the
 * pick-cart count reaches 0, and adds charge, MHD and subset dimension to the base details.
 */
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Model.Picklisten.Nachschub;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using System.Collections.Generic;
using System.Linq;
using CYLATRO.WMS.MobileApp.Model.Image;
using CYLATRO.WMS.MobileApp.Service;
using IBaseViewModelParams = CYLATRO.WMS.MobileApp.ViewModel.Base.IBaseViewModelParams;

namespace CYLATRO.WMS.MobileApp.ViewModel.NachschubProduktion
{
	public class NachschubProduktionArtikelViewModel : ArtikelPreviewModel<NachschubProduktionArtikel>
	{
		private decimal _anzahlPickwagen;
		private decimal _anzahlZielplatz;
		private string _formattedAnzahlPickwagen;
		private string _formattedAnzahlZielplatz;

		#region constructor

		public NachschubProduktionArtikelViewModel(IBaseViewModelParams parameters, IImageProvider imageProvider, NachschubProduktionArtikel artikel) : base(parameters, imageProvider, artikel)
		{
			// Setting both counts in the constructor fills the formatted texts straight away.
			AnzahlPickwagen = artikel.AnzahlPickwagen;
			AnzahlZielplatz = artikel.AnzahlZielplatz;
		}

		#endregion

		#region properties

		public string FormattedAnzahlPickwagen
		{
			get => _formattedAnzahlPickwagen;
			set => Set(ref _formattedAnzahlPickwagen, value);
		}

		public string FormattedAnzahlZielplatz
		{
			get => _formattedAnzahlZielplatz;
			set => Set(ref _formattedAnzahlZielplatz, value);
		}

		public decimal AnzahlPickwagen
		{
			get => _anzahlPickwagen;
			set
			{
				// The empty-text check covers the case where Set reports no change. For example, a
				// first value of 0 equals the field's default, and without this check it would
				// never be formatted.
				if (Set(ref _anzahlPickwagen, value) || string.IsNullOrEmpty(FormattedAnzahlPickwagen))
				{
					FormattedAnzahlPickwagen = MengeFormatter.FormatMenge(value);
				}
			}
		}

		public decimal AnzahlZielplatz
		{
			get => _anzahlZielplatz;
			set
			{
				if (Set(ref _anzahlZielplatz, value) || string.IsNullOrEmpty(FormattedAnzahlZielplatz))
				{
					FormattedAnzahlZielplatz = MengeFormatter.FormatMenge(value);
				}
			}
		}

		/// <summary>
		/// IsDone and BildOpacity are computed on each read from the current pick-cart count.
		/// </summary>
		public bool IsDone => AnzahlPickwagen == 0;

		public Image Bild => DefinedModel.Bild;

		/// <summary>
		/// Done entries draw their image at 0.4 opacity, and all others at full opacity.
		/// </summary>
		public decimal BildOpacity => IsDone ? 0.4m : 1; 

		#endregion

		protected override string GetDetails()
		{
			var detailList = new List<string>();
			
			if (!string.IsNullOrEmpty(DefinedModel.ChargeNummer))
			{
				var chargeDescription = LocalizationProvider.Localize("ArtikelAufPlatz_MhdChargeCombination_Charge", DefinedModel.ChargeNummer);
				detailList.Add(chargeDescription);
			}

			// A year of 1 is what an unset DateTime holds, so only real MHD dates are shown.
			if (DefinedModel.Mhd.Year > 1)
			{
				var mhdDate = DateTimeFormatter.ToShortDate(DefinedModel.Mhd);
				var mhdDescription = LocalizationProvider.Localize("ArtikelAufPlatz_MhdChargeCombination_Mhd", mhdDate);
				detailList.Add(mhdDescription);
			}

			if (!string.IsNullOrEmpty(DefinedModel.SubsetDimension))
			{
				var subsetDimension = DefinedModel.SubsetDimension;
				detailList.Add(subsetDimension);
			}

			// Extra details go on a second line, separated by spaces. For example, a charge and an
			// MHD give "base details\ncharge-text mhd-text".
			if (detailList.Count > 0)
			{
				return $"{base.GetDetails()}\n{string.Join(" ", detailList)}";
			}

			return base.GetDetails();
		}
	}
}
