/*
 * One dimension value in stock: a ground value, the actual Value, an optional minimum, an extend
 * flag and its own unit key.
 */
namespace CYLATRO.WMS.MobileApp.Model.Artikel
{
    public class ArtikelSubsetStockValue : SubsetGroundValue
    {
        public string Name { get; set; }

        public string DisplayName { get; set; }

        public decimal GroundValue { get; set; }

        public decimal Value { get; set; }

        public decimal? MinValue { get; set; }

        public bool CanBeExtend { get; set; }

        public int MeasurementUnitKey { get; set; }
    }
}
