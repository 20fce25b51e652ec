/*
 * Pairs an article number with a factor and an ArtikelSpeicherType.
 */
namespace CYLATRO.WMS.MobileApp.Model.Artikel
{
	public class ArtikelSpeicherMitFaktor
	{
		public string Nummer { get; set; }

		public decimal Faktor { get; set; }

		public ArtikelSpeicherType TypeId { get; set; }
	}
}
