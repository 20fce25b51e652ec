/*
 * Maps a measurement unit DTO to ArtikelSubsetMeasurementUnit, reducing the unit key to
 * kMassEinheit, or 0 when absent, and copying Name, UnitCode and Factor unchanged.
 */
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Artikel
{
    public static class MobileArtikelSubsetMeasurementUnitDtoExtensions
    {
        public static ArtikelSubsetMeasurementUnit Map(this MobileArtikelSubsetMeasurementUnitDto source)
        {
            return new ArtikelSubsetMeasurementUnit
            {
                Key = source.MeasurementUnitKey?.kMassEinheit ?? 0,
                Name = source.Name,
                UnitCode = source.UnitCode,
                Factor = source.Factor
            };
        }
    }
}
