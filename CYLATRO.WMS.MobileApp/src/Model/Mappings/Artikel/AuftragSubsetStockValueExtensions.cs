/*
 * Turns an order subset stock value DTO into the app model, copying DisplayName and Value and
 * reducing the dimension key object to its kDefinition number, or 0 when the key is absent.
 */
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Artikel
{
    public static class AuftragSubsetStockValueExtensions
    {
        public static AuftragSubsetStockValue Map(this MobileAuftragSubsetStockValueDto source)
        {
            return new AuftragSubsetStockValue
            {
                DimensionKey = source.DimensionKey?.kDefinition ?? 0,
                DisplayName = source.DisplayName,
                Value = source.Value
            };
        }
    }
}
