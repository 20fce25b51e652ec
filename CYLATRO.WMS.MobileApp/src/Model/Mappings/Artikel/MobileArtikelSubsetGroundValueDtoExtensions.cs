/*
 * Maps a subset ground value DTO to the app model, copying the names, GroundValue, the MinValue
 * and MaxValue limits and CanBeExtend; the dimension key is reduced to kDimension, or 0 when
 * absent.
 */
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Artikel
{
    public static class MobileArtikelSubsetGroundValueDtoExtensions
    {
        public static ArtikelSubsetGroundValue Map(this MobileArtikelSubsetGroundValueDto source)
        {
            return new ArtikelSubsetGroundValue
            {
                DimensionKey = source.DimensionKey?.kDimension ?? 0,
                Name = source.Name,
                DisplayName = source.DisplayName,
                DisplayShortName = source.DisplayShortName,
                GroundValue = source.GroundValue,
                MinValue = source.MinValue,
                MaxValue = source.MaxValue,
                CanBeExtend = source.CanBeExtend
            };
        }
    }
}
