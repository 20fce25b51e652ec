/*
 * Shows a goods-receipt article's amount as booked count over open remainder, using the shared
 * amount formatter.
 */
using System;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;

namespace CYLATRO.WMS.MobileApp.ViewModel.Wareneingang
{
	public class WarenBuchungArtikelViewModel : Generic.WarenBuchungArtikelViewModel<ArtikelFromBestellung, WarenBuchungArtikelInfoEinlagerung>
	{
		public WarenBuchungArtikelViewModel(IBaseViewModelParams parameters, WarenBuchungArtikel<ArtikelFromBestellung, WarenBuchungArtikelInfoEinlagerung> buchungArtikel, IImageProvider imageProvider, IMengeFormatter mengeFormatter) : base(parameters, buchungArtikel, imageProvider, mengeFormatter)
		{
		}

		protected override string GetMengenAngabe()
		{
			// The open amount is clamped at zero: ordered 10 and delivered 12 gives 0, and with 3
			// booked the text is 3/0.
			var mengeOffen = Math.Max(BuchungArtikel.Artikel.Menge - BuchungArtikel.Artikel.MengeGeliefert, 0);
			var mengeString = MengeFormatter.FormatMenge(mengeOffen);
			return $"{MengeFormatter.FormatMenge(BuchungArtikel.ArtikelInfo.Stueckzahl)}/{mengeString}";
		}
	}
}
