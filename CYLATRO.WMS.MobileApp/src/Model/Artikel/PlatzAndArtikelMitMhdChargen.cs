/*
 * Pairs an article with its batch and best-before data with a storage place.
 */
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Model.Artikel
{
    public class PlatzAndArtikelMitMhdChargen
    {
        public ArtikelAufPlatzMitMhdChargen Artikel { get; set; }
        
        public Model.WarenLagerPlatz.WarenLagerPlatz LagerPlatz { get; set; }
    }
}
