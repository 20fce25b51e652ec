/*
 * Subset values for an order: a unit key, dimension values with display names and the available
 * units.
 */
using System.Collections.Generic;

namespace CYLATRO.WMS.MobileApp.Model.Artikel
{
    public class AuftragSubsetStock
    {
        public int MeasurementUnitKey { get; set; }

        public List<AuftragSubsetStockValue> StockValues { get; set; }

        public List<ArtikelSubsetMeasurementUnit> MeasurementUnits { get; set; }
    }
}
