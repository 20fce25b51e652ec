/*
 * Converts a MobileInfoSearchResultDto into InfoSearchResult by mapping each of its three lists
 * with the per-item mappers from the Artikel, WarenLagerPlatz and BoxPlatz mappings.
 */
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.Info;
using CYLATRO.WMS.MobileApp.Model.Mappings.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.Mappings.WarenLagerPlatz;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Info;
using System.Linq;
using CYLATRO.WMS.MobileApp.Model.Mappings.Artikel;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Info
{
    public static class MobileInfoSearchResultDtoExtensions
    {
        public static InfoSearchResult Map(this MobileInfoSearchResultDto source)
        {
            // Each list is mapped on its own: a null list stays null and an empty one becomes an
            // empty List. Artikel items use MapToArtikelWithLagerbestandInfo rather than Map.
            return new InfoSearchResult
            {
                Artikel = source.Artikel?.Select(item => item.MapToArtikelWithLagerbestandInfo()).ToList(),
                LagerPlaetze = source.LagerPlaetze?.Select(item => item.Map()).ToList(),
                BoxPlaetze = source.BoxPlaetze?.Select(item => item.Map()).ToList()
            };
        }
    }
}
