/*
 * A keyed article number with flags for batch, best-before and partial-quantity handling, plus a
 * factor.
 */
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;

namespace CYLATRO.WMS.MobileApp.Model.Artikel
{
	public class ArtikelSpeicherMitMhdCharge : KeyObject
	{
		public string Nummer { get; set; }
		public bool IsChargeArtikel  { get; set; }
		public bool IsMhdArtikel  { get; set; }
		public bool IsTeilmengenArtikel { get; set; }
		public decimal Faktor { get; set; }
	}
}
