/*
 * Identifies a package by its data key, AuftragKey, package and custom IDs, and state. VersandKey,
 * RequestTrackingId and DeliveryDate are nullable and stay null when absent.
 */
namespace CYLATRO.WMS.Domain.Shipment.PackageCompletion.Dtos;

public class PackageIdentDto : global::CYLATRO.WMS.Domain.Contracts.Shipment.Freight.IPackageIdent
{
    public int PackageIdDataKey { get; set; }

    public global::CYLATRO.Data.Contracts.Keys.VerkaufAuftragKey AuftragKey { get; set; } = new global::CYLATRO.Data.Contracts.Keys.VerkaufAuftragKey();

    public string PackageId { get; set; } = string.Empty;

    public string CustomPackageId { get; set; } = string.Empty;

    public int? VersandKey { get; set; }

    public int PackageState { get; set; }

    public string? RequestTrackingId { get; set; }

    public System.DateTime? DeliveryDate { get; set; }
}
