/*
 * Booking entry for an article on a storage place with MHD and Charge. It is built only through
 * the single-argument base constructor.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Model.WarenBuchung
{
    public class WarenBuchungArtikelAufWarenLagerPlatzItem : WarenBuchungArtikel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoWithArtikelKey>
    {
        public WarenBuchungArtikelAufWarenLagerPlatzItem(ArtikelAufPlatzMitMhdChargen artikel) : base(artikel)
        {
        }
    }
}
