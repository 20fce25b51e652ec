/*
 * Maps a subset stock DTO for one article into ArtikelSubsetStock: the definition, unit and
 * article keys reduce to their numbers or 0, the nested stock values and measurement units are
 * mapped element by element, and SubsetNumber, Factor and Quantity are copied.
 */
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Artikel
{
    public static class MobileArtikelSubsetStockDtoExtensions
    {
        public static ArtikelSubsetStock Map(this MobileArtikelSubsetStockDto source)
        {
            return new ArtikelSubsetStock
            {
                Key = source.DefinitionKey?.kDefinition ?? 0,
                MeasurementUnitKey = source.MeasurementUnitKey?.kMassEinheit ?? 0,
                DisplayName = source.DisplayName,
                StockFormula = source.StockFormula,
                StockValues = source.StockValues?.Select(item => item.Map()).ToList(),
                MeasurementUnits = source.MeasurementUnits?.Select(item => item.Map()).ToList(),
                ArtikelKey = source.ArtikelKey?.kArtikel ?? 0,
                SubsetNumber = source.SubsetNumber,
                Factor = source.Factor,
                Quantity = source.Quantity
            };
        }
    }
}
