/*
 * A package: a single article, a factor and a barcode; its auto-properties raise no change
 * notifications.
 */
using CYLATRO.MobileApp.Shared.Core.Model;

namespace CYLATRO.WMS.MobileApp.Model.Artikel
{
	public class GebindeForFake : ObservableObject
	{
		public Artikel EinzelArtikel { get; set; }

		public decimal Faktor { get; set; }

		public string Barcode { get; set; }
	}
}
