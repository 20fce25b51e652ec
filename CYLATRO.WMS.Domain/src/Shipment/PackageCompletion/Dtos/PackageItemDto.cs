/*
 * One item line within a shipment: shipment and item keys, item number and name, quantity, weight
 * and a separate fallback weight. Keys start as new instances and strings start empty.
 */
namespace CYLATRO.WMS.Domain.Shipment.PackageCompletion.Dtos;

public class PackageItemDto : global::CYLATRO.WMS.Domain.Contracts.Shipment.PackageCompletion.IPackageItemData
{
    public global::CYLATRO.Data.Contracts.Keys.VersandKey ShipmentKey { get; set; } = new global::CYLATRO.Data.Contracts.Keys.VersandKey();

    public global::CYLATRO.Data.Contracts.Keys.ArtikelKey ItemKey { get; set; } = new global::CYLATRO.Data.Contracts.Keys.ArtikelKey();

    public string ItemNumber { get; set; } = string.Empty;

    public string ItemName { get; set; } = string.Empty;

    public decimal Quantity { get; set; }

    public decimal Weight { get; set; }

    public decimal FallbackWeight { get; set; }
}
