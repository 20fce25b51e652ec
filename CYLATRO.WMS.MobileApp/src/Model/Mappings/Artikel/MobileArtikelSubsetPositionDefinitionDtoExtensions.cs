/*
 * Maps a subset position definition DTO, together with its nested ground values and measurement
 * units, into the app model; both key objects reduce to their numbers, or 0 when missing.
 */
using System.Linq;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Artikel
{
    public static class MobileArtikelSubsetPositionDefinitionDtoExtensions
    {
        public static ArtikelSubsetPositionDefinition Map(this MobileArtikelSubsetPositionDefinitionDto source)
        {
            return new ArtikelSubsetPositionDefinition
            {
                Key = source.DefinitionKey?.kDefinition ?? 0,
                MeasurementUnitKey = source.MeasurementUnitKey?.kMassEinheit ?? 0,
                DisplayName = source.DisplayName,
                StockFormula = source.StockFormula,
                GroundValues = source.GroundValues?.Select(item => item.Map()).ToList(),
                MeasurementUnits = source.MeasurementUnits?.Select(item => item.Map()).ToList()
            };
        }
    }
}
