/*
 * Maps a MobilePlatzAndArtikelMitMhdChargenDto into PlatzAndArtikelMitMhdChargen, pairing one
 * grouped article entry with the mapped WarenLagerPlatz.
 */
using CYLATRO.WMS.MobileApp.Model.Mappings.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Mappings.Artikel;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.NachschubProduktion
{
    public static class MobilePlatzAndArtikelMitMhdChargenDtoExtensions
    {
        public static PlatzAndArtikelMitMhdChargen Map(this MobilePlatzAndArtikelMitMhdChargenDto source)
        {
            // Article DTOs are mapped one by one and passed to GroupArtikelMitMhdChargeInfos, and
            // only the first group is kept. If no group comes back, FirstOrDefault leaves Artikel
            // null. LagerPlatz stays null when WarenLagerPlatz is null.
            return new PlatzAndArtikelMitMhdChargen
            {
                Artikel = ArtikelAufPlatzMitMhdChargen.GroupArtikelMitMhdChargeInfos<ArtikelAufPlatzMitMhdChargen, ArtikelAufWarenLagerPlatzItem>(
                    source.Artikel?.Select(a => a.Map()).ToList()).FirstOrDefault(),
                LagerPlatz = source.WarenLagerPlatz?.Map()
            };
        }
    }
}
