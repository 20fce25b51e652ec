/*
 * Models one package as a list of content items together with weights, identity models and
 * shipping conditions. AddContentItems merges repeated non-packaging positions by quantity and,
 * when a placeholder is reported, takes one unit off the PosId 0 packaging entry per packaging
 * item; RemoveContentItem takes quantities back out across entries. Setting the shipping key
 * updates the ident and SSCC models, and setting shipping conditions clears packaging, so
 * packaging added before that call is lost.
 */
using CYLATRO.Data.Contracts.Keys;
using CYLATRO.Framework.Core.Tools.Linq;
using CYLATRO.WMS.Domain.Contracts.Shipment.Freight;
using CYLATRO.WMS.Domain.Contracts.Shipment.Packages;
using CYLATRO.WMS.Domain.Contracts.Shipment.WeightCalculation.Domain;
using CYLATRO.WMS.Domain.Shipment.Packages.ExtensionMethods;
using CYLATRO.WMS.Domain.Shipment.PackageCompletion.Dtos;

namespace CYLATRO.WMS.Domain.Shipment.Packages.Domain;

public class PackageContainer : IPackageContainer
{
    // Use private field for custom weight
    private decimal _customWeight;
    private readonly List<IPackageContentItem> _items;
    /// <summary>
    /// Starts from conditions with no shipping method, so a fresh container has no weighing
    /// obligation and no additional weight.
    /// </summary>
    private IShippingConditions _shippingConditions = new ShippingConditions(null);
    private VersandKey _versandKey = new();

    /// <summary>
    ///     Initializes a new instance of the <see cref="PackageContainer" /> class.
    /// </summary>
    public PackageContainer()
    {
        _items = [];
        PackageIdentModel = new PackageIdentDto();
        PackageSsccModel = new PackageSsccModel();
    }

    /// <inheritdoc />
    public IPackageIdent PackageIdentModel { get; }

    /// <inheritdoc />
    public IPackageSscc PackageSsccModel { get; }

    /// <inheritdoc />
    public int PackageContainerId { get; set; }

    /// <inheritdoc />
    public decimal CalculatedWeight { get; set; }

    /// <inheritdoc />
    public decimal FinalWeight { get; set; }

    /// <inheritdoc />
    public bool IsActive { get; set; }

    /// <inheritdoc />
    public decimal CorrectionWeight { get; set; }

    /// <inheritdoc />
    public VersandKey VersandKey
    {
        get => _versandKey;
        set
        {
            _versandKey = value;
            // A kVersand of 0 is stored as null in both models, meaning no key.
            PackageIdentModel.VersandKey = value.kVersand == 0 ? null : value.kVersand;
            PackageSsccModel.VersandKey = value.kVersand == 0 ? null : value.kVersand;
        }
    }

    /// <inheritdoc />
    public decimal CustomWeight
    {
        get => _customWeight;
        // Negative values are clamped: -2 stores 0, while 3.5 stays 3.5.
        set => _customWeight = value >= 0 ? value : 0;
    }

    /// <inheritdoc />
    public IReadOnlyList<IPackageContentItem> Items => _items.AsReadOnly();

    private void HandlePlaceholderPackagingRemoval(IPackageContentItem contentItem)
    {
        // Remove the placeholder packaging (position 0) when packaging is added.
        if (contentItem.ContentType == ContentType.Packaging)
        {
            // Takes one unit from the packaging entry at PosId 0: a quantity of 1 is deleted, 2
            // drops to 1, and a missing entry is ignored.
            RemoveContentItem(0, ContentType.Packaging, 1);
        }
    }

    /// <inheritdoc />
    public IPackageContainer RemoveAllPackaging()
    {
        // ToList snapshots the matches first, since removing from the list while enumerating the
        // lazy query would throw; entries with quantity 0 or less are not matched and stay.
        foreach (IPackageContentItem item in GetAllPackaging().ToList()) _items.Remove(item);

        return this;
    }

    /// <inheritdoc />
    public IEnumerable<IPackageContentItem> GetAllPackaging() =>
        _items.Where(x => x.ContentType == ContentType.Packaging && x.Quantity > 0);

    /// <inheritdoc />
    public IEnumerable<IPackageContentItem> GetAllContents() =>
        _items.Where(x => x.ContentType != ContentType.Packaging && x.Quantity > 0);

    /// <inheritdoc />
    public IPackageContainer RemoveAllContents()
    {
        foreach (IPackageContentItem item in GetAllContents().ToList()) _items.Remove(item);

        return this;
    }

    /// <inheritdoc />
    public IShippingConditions GetShippingConditions() => _shippingConditions;

    /// <inheritdoc />
    public IPackageContainer AddContentItems(IEnumerable<IPackageContentItem> packageContentItems)
    {
        // Read once before the loop, so each packaging item in the batch triggers its own one-unit
        // removal.
        bool hasPlaceholder = Items.HasPlaceholderPackaging();

        foreach (var contentItem in packageContentItems)
        {
            if (hasPlaceholder)
            {
                HandlePlaceholderPackagingRemoval(contentItem);
            }

            // A matching non-packaging, non-placeholder entry absorbs the quantity (3 plus 2 gives
            // 5) and the incoming object is not stored; packaging and placeholders are always
            // appended as new entries.
            if (TryGetContentItem(contentItem.PosId, contentItem.ContentType, out IPackageContentItem? item) &&
                item.ContentType != ContentType.Packaging && item.ContentType != ContentType.Placeholder)
            {
                item.Quantity += contentItem.Quantity;
                item.LastUpdated = DateTime.Now;
                continue;
            }

            contentItem.LastUpdated = DateTime.Now;
            _items.Add(contentItem);
        }

        return this;
    }

    /// <inheritdoc />
    public IPackageContainer RemoveContentItems(IEnumerable<IPackageContentItem> items)
    {
        _items.RemoveAll(items);
        return this;
    }

    /// <inheritdoc />
    public IPackageContainer RemoveContentItem(int contentItemId, ContentType type, decimal quantity)
    {
        // Loops because entries can share PosId and type: with entries of 2 and 3, removing 4
        // deletes the 2 and lowers the 3 to 1. Leftover quantity with no entries left is ignored;
        // a quantity of 0 or less removes nothing.
        while (quantity > 0)
        {
            if (!TryGetContentItem(contentItemId, type, out IPackageContentItem? item))
            {
                return this;
            }

            if (quantity >= item.Quantity)
            {
                quantity -= item.Quantity;
                _items.Remove(item);
            }
            else
            {
                item.Quantity -= quantity;
                quantity -= quantity;
            }
        }

        return this;
    }

    /// <inheritdoc />
    public IPackageContainer SetShippingConditions(IShippingConditions shippingConditions)
    {
        _shippingConditions = shippingConditions;

        // Always remove Packaging
        RemoveAllPackaging();

        return this;
    }

    /// <inheritdoc />
    public bool TryGetContentItem(int orderPosId, ContentType contentType, out IPackageContentItem? item)
    {
        // Returns the first match only, so duplicate entries are reached one by one as earlier
        // ones are removed.
        item = Items.FirstOrDefault(packageContentItem =>
            packageContentItem.PosId == orderPosId && packageContentItem.ContentType == contentType);
        return item != null;
    }
}
