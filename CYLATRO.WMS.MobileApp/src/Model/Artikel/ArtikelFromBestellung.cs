/*
 * An ordered article with its ordered quantity Menge and its delivered quantity MengeGeliefert.
 */
namespace CYLATRO.WMS.MobileApp.Model.Artikel
{
    public class ArtikelFromBestellung : Artikel
    {
		public decimal Menge { get; set; }

		public decimal MengeGeliefert { get; set; }
    }
}
