/*
 * The stock of one article subset. It repeats the definition fields of
 * ArtikelSubsetPositionDefinition but holds concrete stock values per dimension, and adds the
 * article key, subset number, factor and quantity.
 */
using System.Collections.Generic;

namespace CYLATRO.WMS.MobileApp.Model.Artikel
{
    public class ArtikelSubsetStock
    {
        public int Key { get; set; }

        public string DisplayName { get; set; }

        public string StockFormula { get; set; }

        public int MeasurementUnitKey { get; set; }

        public List<ArtikelSubsetStockValue> StockValues { get; set; }

        public List<ArtikelSubsetMeasurementUnit> MeasurementUnits { get; set; }

        public int ArtikelKey { get; set; }

        public string SubsetNumber { get; set; }

        public decimal Factor { get; set; }

        /// <summary>
        /// A whole-number count, unlike the decimal quantities used elsewhere.
        /// </summary>
        public int Quantity { get; set; }
    }
}
