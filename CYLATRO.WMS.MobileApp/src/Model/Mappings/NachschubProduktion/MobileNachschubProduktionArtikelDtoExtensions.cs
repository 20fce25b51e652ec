/*
 * Builds a production replenishment article in two stages. It reuses the general article mapping,
 * which includes stock information, and then layers the pick-position, storage-place, subset,
 * batch and best-before data on top. Nested area and storage entries are mapped by their own Map
 * extensions.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Mappings.Artikel;
using CYLATRO.WMS.MobileApp.Model.Picklisten.Nachschub;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Picklisten.Nachschub;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.NachschubProduktion
{
    public static class MobileNachschubProduktionArtikelDtoExtensions
    {
        public static NachschubProduktionArtikel Map(this MobileNachschubProduktionArtikelDto source)
        {
            var artikel = source.MapToArtikelWithLagerbestandInfo();

            var result = new NachschubProduktionArtikel();
            // The base article values are copied before the assignments below, so those
            // assignments decide the final position, place and subset fields.
            result.AssignValuesFrom(artikel);
            result.PositionKey = source.PositionKey?.kPicklistePos ?? 0;
            result.WarenLagerPlatzKey = source.WarenLagerPlatzKey?.kWarenLagerPlatz ?? 0;
            result.AnzahlPickwagen = source.AnzahlPickwagen;
            result.AnzahlZielplatz = source.AnzahlZielplatz;
            result.Mhd = source.Mhd;
            result.ChargeNummer = source.ChargeNummer;
            result.SubsetDimension = source.SubsetDimension;
            result.SubsetNumber = source.SubsetNumber;
            // Both nested values are optional. A null target area or a null storage list stays
            // null, and each list entry is mapped one by one.
            result.Zielbereich = source.Zielbereich?.Map();
            result.ArtikelSpeicherList = source.ArtikelSpeicherList?.Select(s => s.Map()).ToList();
            return result;
        }
    }
}
