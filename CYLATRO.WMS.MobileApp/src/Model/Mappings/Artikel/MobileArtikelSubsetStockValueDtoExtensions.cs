/*
 * Maps a subset stock value DTO to the app model; unlike the ground value mapping, it also carries
 * Value and the measurement unit key but does not set MaxValue.
 */
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Artikel
{
    public static class MobileArtikelSubsetStockValueDtoExtensions
    {
        public static ArtikelSubsetStockValue Map(this MobileArtikelSubsetStockValueDto source)
        {
            // Both key objects fall back to 0 when null, so a missing dimension or unit cannot be
            // told apart from a key whose number is 0.
            return new ArtikelSubsetStockValue
            {
                DimensionKey = source.DimensionKey?.kDimension ?? 0,
                Name = source.Name,
                DisplayName = source.DisplayName,
                DisplayShortName = source.DisplayShortName,
                GroundValue = source.GroundValue,
                Value = source.Value,
                MinValue = source.MinValue,
                CanBeExtend = source.CanBeExtend,
                MeasurementUnitKey = source.MeasurementUnitKey?.kMassEinheit ?? 0
            };
        }
    }
}
