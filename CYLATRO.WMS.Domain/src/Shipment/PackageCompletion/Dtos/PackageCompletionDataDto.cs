/*
 * Mutable package completion record with the same members as PackageCompletionDto, but its string
 * and shipment key properties use private backing fields. Those fields start as empty strings and
 * a new VersandKey, so the properties are non-null until a caller assigns null. Setters store
 * values as given, without checks.
 */
namespace CYLATRO.WMS.Domain.Shipment.PackageCompletion.Dtos;

public class PackageCompletionDataDto : global::CYLATRO.WMS.Domain.Contracts.Shipment.PackageCompletion.IPackageCompletionData
{
    private string _packageId = string.Empty;
    private string _packageCustomId = string.Empty;
    private string _auftragsNr = string.Empty;
    private string _versandartName = string.Empty;
    private string _userName = string.Empty;
    private global::CYLATRO.Data.Contracts.Keys.VersandKey _shipmentKey = new global::CYLATRO.Data.Contracts.Keys.VersandKey();

    public int PackageIdData { get; set; }

    public int PackageState { get; set; }

    public int AuftragKey { get; set; }

    public int Benutzer { get; set; }

    /// <summary>
    /// No initializer, so Erstellt is DateTime.MinValue until set.
    /// </summary>
    public System.DateTime Erstellt { get; set; }

    public int VersandArt { get; set; }

    public decimal Weight { get; set; }

    public string PackageId
    {
        get => _packageId;
        set => _packageId = value;
    }

    public string PackageCustomId
    {
        get => _packageCustomId;
        set => _packageCustomId = value;
    }

    public string AuftragsNr
    {
        get => _auftragsNr;
        set => _auftragsNr = value;
    }

    public string VersandartName
    {
        get => _versandartName;
        set => _versandartName = value;
    }

    public string UserName
    {
        get => _userName;
        set => _userName = value;
    }

    public global::CYLATRO.Data.Contracts.Keys.VersandKey ShipmentKey
    {
        get => _shipmentKey;
        set => _shipmentKey = value;
    }
}
