/*
 * Auto-property form of the package completion record. Strings start empty and ShipmentKey starts
 * as a new VersandKey. The numeric fields, Weight and Erstellt keep their type defaults until set.
 */
namespace CYLATRO.WMS.Domain.Shipment.PackageCompletion.Dtos;

public class PackageCompletionDto : global::CYLATRO.WMS.Domain.Contracts.Shipment.PackageCompletion.IPackageCompletionData
{
    public int PackageIdData { get; set; }

    public int PackageState { get; set; }

    public int AuftragKey { get; set; }

    public int Benutzer { get; set; }

    public System.DateTime Erstellt { get; set; }

    public int VersandArt { get; set; }

    public decimal Weight { get; set; }

    public string PackageId { get; set; } = string.Empty;

    public string PackageCustomId { get; set; } = string.Empty;

    public string AuftragsNr { get; set; } = string.Empty;

    public string VersandartName { get; set; } = string.Empty;

    public string UserName { get; set; } = string.Empty;

    public global::CYLATRO.Data.Contracts.Keys.VersandKey ShipmentKey { get; set; } = new global::CYLATRO.Data.Contracts.Keys.VersandKey();
}
