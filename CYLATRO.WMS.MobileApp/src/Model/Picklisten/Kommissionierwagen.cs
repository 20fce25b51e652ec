/*
 * Describes a picking cart with its name, the counts of free and occupied boxes, a colour string,
 * and the total article quantity against the picked quantity.
 */
namespace CYLATRO.WMS.MobileApp.Model.Picklisten
{
    public class Kommissionierwagen : KeyObject
    {
        public string Name { get; set; }

        public int FreieBoxen { get; set; }

        public int BelegteBoxen { get; set; }
        
        public string Color { get; set; }

        public decimal ArtikelMenge { get; set; }
        
        public decimal ArtikelMengeGepickt { get; set; }
    }
}
