/*
 * One dimension value for an order, with its display name, keyed by DimensionKey.
 */
namespace CYLATRO.WMS.MobileApp.Model.Artikel
{
    public class AuftragSubsetStockValue
    {
        public int DimensionKey { get; set; }

        public string DisplayName { get; set; }

        public decimal Value { get; set; }
    }
}
