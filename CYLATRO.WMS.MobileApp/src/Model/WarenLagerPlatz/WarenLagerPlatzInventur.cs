/*
 * A storage place in an inventory count with target and counted quantity and a counted flag.
 */
namespace CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz
{
    public class WarenLagerPlatzInventur : WarenLagerPlatz
    {
        public LagerPlatzTyp Typ { get; set; }
        public decimal IstMenge { get; set; }
        public decimal SollMenge { get; set; }
        public bool InvGezaehlt { get; set; }
    }
}
