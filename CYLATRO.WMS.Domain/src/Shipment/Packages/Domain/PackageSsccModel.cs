/*
 * Plain mutable data for a package's SSCC record: dimensions, the SSCC string, a printed flag and
 * a nullable shipping key, which PackageContainer sets to null when its key number is 0.
 */
using CYLATRO.WMS.Domain.Contracts.Shipment.Freight;

namespace CYLATRO.WMS.Domain.Shipment.Packages.Domain;

public class PackageSsccModel : IPackageSscc
{
    /// <inheritdoc />
    public int PackageFreightShipmentDataId { get; set; }

    /// <inheritdoc />
    public int? VersandKey { get; set; }

    /// <inheritdoc />
    public decimal Length { get; set; }

    /// <inheritdoc />
    public decimal Width { get; set; }

    /// <inheritdoc />
    public decimal Height { get; set; }

    /// <inheritdoc />
    public string Sscc { get; set; } = string.Empty;

    /// <inheritdoc />
    public bool IsPrinted { get; set; }
}
