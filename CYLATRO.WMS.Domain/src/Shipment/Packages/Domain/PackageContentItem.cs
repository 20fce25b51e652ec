/*
 * Represents one line in a package, an item, packaging or placeholder, with a quantity and
 * per-unit weights. It doubles as its own equality comparer, treating entries as the same when
 * PosId, ContentType and BomParentId match, and DeepClone builds a field-by-field copy.
 */
using CYLATRO.Data.Contracts;
using CYLATRO.Data.Contracts.Keys;
using CYLATRO.WMS.Domain.Contracts.Shipment.Packages;
using CYLATRO.WMS.Domain.Contracts.Shipment.WeightCalculation.Domain;

namespace CYLATRO.WMS.Domain.Shipment.Packages.Domain;

public class PackageContentItem : IPackageContentItem, IDeepCloneable<IPackageContentItem>,
    IEqualityComparer<IPackageContentItem>
{
    /// <summary>
    ///     Initializes a new instance of the <see cref="PackageContentItem" /> class.
    /// </summary>
    public PackageContentItem()
    {
        // PosId starts at -1, so a fresh item does not match lookups for PosId 0.
        PosId = -1;
        ShippingWeight = 0;
        FallbackWeight = 0;
        Quantity = 0;
    }

    /// <inheritdoc />
    public ArtikelKey ItemId { get; set; } = new();

    /// <inheritdoc />
    public string ItemNumber { get; set; } = string.Empty;

    /// <inheritdoc />
    public int PosId { get; set; }

    /// <inheritdoc />
    public decimal ShippingWeight { get; set; }

    /// <inheritdoc />
    public decimal FallbackWeight { get; set; }

    /// <inheritdoc />
    public ContentType ContentType { get; set; }

    /// <inheritdoc />
    public decimal Quantity { get; set; }

    /// <inheritdoc />
    public int BomParentId { get; set; }

    /// <inheritdoc />
    public DateTime LastUpdated { get; set; }

    /// <summary>
    /// Uses the per-unit shipping weight when positive, else the fallback: 0.5 times 3 units gives
    /// 1.5; with shipping weight 0 and fallback 0.2, 3 units give 0.6.
    /// </summary>
    public decimal CalculatedShippingWeightWithFallback =>
        (ShippingWeight > 0 ? ShippingWeight : FallbackWeight) * Quantity;

    /// <summary>
    /// LastUpdated is not carried over, so the clone starts at the default DateTime until a
    /// container stamps it.
    /// </summary>
    public IPackageContentItem DeepClone() =>
        new PackageContentItem
        {
            PosId = PosId,
            ItemId = ItemId,
            ItemNumber = ItemNumber,
            ShippingWeight = ShippingWeight,
            FallbackWeight = FallbackWeight,
            ContentType = ContentType,
            Quantity = Quantity,
            BomParentId = BomParentId,
            Name = Name
        };

    /// <inheritdoc />
    public bool Equals(IPackageContentItem? x, IPackageContentItem? y)
    {
        if (ReferenceEquals(x, y))
        {
            return true;
        }

        if (x is null || y is null)
        {
            return false;
        }

        // Quantity, item id and name are ignored, so entries of one position with different
        // quantities compare equal; the hash code combines the same three fields to stay
        // consistent with this.
        return x.PosId == y.PosId &&
               x.ContentType == y.ContentType &&
               x.BomParentId == y.BomParentId;
    }

    /// <inheritdoc />
    public int GetHashCode(IPackageContentItem obj) =>
        ((((obj.PosId.GetHashCode() * 397) ^ (int)obj.ContentType) * 397) ^ obj.BomParentId);

    /// <inheritdoc />
    public string Name { get; set; } = string.Empty;
}
