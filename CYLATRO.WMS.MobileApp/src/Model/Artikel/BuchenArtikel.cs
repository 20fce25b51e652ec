/*
 * An article to book, with the key and name of its target storage place and the quantity.
 */
namespace CYLATRO.WMS.MobileApp.Model.Artikel
{
    public class BuchenArtikel : Artikel
    {
        public int WarenLagerPlatzKey { get; set; }

        public string WarenLagerPlatzName { get; set; }

        public decimal Menge { get; set; }
    }
}
