/*
 * Holds a change record with PackageId, SourcePackageId and a timestamp; its IRepackContentItem
 * list starts empty and can be filled but not replaced.
 */
using CYLATRO.WMS.Domain.Contracts.Shipment.Packages;

namespace CYLATRO.WMS.Domain.Shipment.Packages.Domain;

internal class PackageItemsChangeLog : IPackageItemsChangeLog
{
    /// <inheritdoc />
    public int PackageId { get; set; }

    /// <inheritdoc />
    public DateTime Timestamp { get; set; }

    /// <inheritdoc />
    public int SourcePackageId { get; set; }

    public IList<IRepackContentItem> ItemIdQuantity { get; } = new List<IRepackContentItem>();
}
