/*
 * Moves content items between two package containers and keeps an in-memory history of those
 * moves. Repack walks the source contents and handles each selected position in turn: it takes the
 * smaller of the requested and available quantity, removes it from the source, adds a clone to the
 * target and publishes a removed/added event pair. After the loop, FillHistory records one log
 * entry per direction, and the query methods read that log back newest first. The log lives only
 * as long as the service instance.
 */
using CYLATRO.Shared.Extensions;
using CYLATRO.WMS.Domain.Contracts.Shipment.Packages;
using CYLATRO.WMS.Domain.Contracts.Shipment.Packages.Services;
using CYLATRO.WMS.Domain.Contracts.Shipment.WeightCalculation.Domain;
using CYLATRO.WMS.Domain.Shipment.Packages.Domain;
using CYLATRO.WMS.Events.Contracts.Packing;

namespace CYLATRO.WMS.Domain.Shipment.Packages.Services;

public class RepackService : IRepackService
{
    #region Ctor

    public RepackService(IPackingEventPublisher packingEventPublisher)
    {
        _packingEventPublisher = packingEventPublisher;
    }
    #endregion //Ctor

    #region Properties and instance
    private readonly IPackingEventPublisher _packingEventPublisher;
    /// <summary>
    /// Shared by Repack and the query methods; it only grows, and each Repack call appends exactly
    /// two entries, even when no item matched.
    /// </summary>
    private readonly IList<IPackageItemsChangeLog> _packageItemsChangelog = new List<IPackageItemsChangeLog>();
    #endregion //Properties and instance

    #region Methods
    /// <summary>
    /// The target entry keeps the repacked quantities as given, and the source entry negates each
    /// one, so a package's log shows inflow as positive and outflow as negative. DateTime.Now is
    /// read separately for each entry, so the two timestamps can differ slightly.
    /// </summary>
    private void FillHistory(int fromPackageId, int toPackageId, IList<IRepackContentItem> itemsWithQuantityToRepack)
    {
        var packageItemsChangeLogTargetPackage = new PackageItemsChangeLog
                                                 {
                                                     PackageId = toPackageId,
                                                     SourcePackageId = fromPackageId,
                                                     Timestamp = DateTime.Now
                                                 };
        packageItemsChangeLogTargetPackage.ItemIdQuantity.AddRange(itemsWithQuantityToRepack);
        _packageItemsChangelog.Add(packageItemsChangeLogTargetPackage);

        var packageItemsChangeLogSourcePackage = new PackageItemsChangeLog
                                                 {
                                                     PackageId = fromPackageId,
                                                     SourcePackageId = toPackageId,
                                                     Timestamp = DateTime.Now
                                                 };

        foreach (var item in itemsWithQuantityToRepack)
        {
            packageItemsChangeLogSourcePackage.ItemIdQuantity.Add(new RepackContentItem(item.PosId,
                                                                                        item.Quantity * -1, // Sign change to indicate a different direction
                                                                                        item.Type, item.ItemNumber));
        }

        _packageItemsChangelog.Add(packageItemsChangeLogSourcePackage);
    }

    /// <summary>
    /// Caps the request at what the source item holds: a request of 5 against an item holding 3
    /// gives 3. First cannot fail here because Repack only calls this after Any found a match; if
    /// several requests share the PosId and type, only the first counts.
    /// </summary>
    private decimal GetMaximumRepackQuantity(IReadOnlyCollection<IRepackContentItem> repackContentItems, IPackageContentItem contentItem)
    {
        var quantityToRepack = repackContentItems.First(x => x.PosId == contentItem.PosId && x.Type == contentItem.ContentType).Quantity;
        if (quantityToRepack > contentItem.Quantity)
        {
            quantityToRepack = contentItem.Quantity;
        }
        return quantityToRepack;
    }

    public void Repack(IPackageContainer sourcePackage, IPackageContainer targetPackage, IReadOnlyCollection<IRepackContentItem> repackContentItems)
    {
        CodeGuard.ArgumentNotNull(sourcePackage);
        CodeGuard.ArgumentNotNull(targetPackage);
        CodeGuard.ArgumentNotNull(repackContentItems);
        CodeGuard.ArgumentItemsNotNull(repackContentItems);

        // Remove the selected product positions from source package (=decrease or delete
        // product position from source package)
        var itemsWithQuantityToRepack = new List<IRepackContentItem>();
        // Iterates a copy because RemoveContentItem changes the source package inside the loop.
        foreach (var contentItem in sourcePackage.GetAllContents().ToList())
        {
            // Items match on PosId together with content type, so the same PosId with another type
            // stays in place.
            if (!repackContentItems.Any(x => x.PosId == contentItem.PosId && x.Type == contentItem.ContentType))
            {
                continue;
            }
            var quantityToRepack = GetMaximumRepackQuantity(repackContentItems, contentItem);

            sourcePackage.RemoveContentItem(contentItem.PosId, contentItem.ContentType, quantityToRepack);

            itemsWithQuantityToRepack.Add(new RepackContentItem(contentItem.PosId, quantityToRepack, contentItem.ContentType,
                                                                contentItem.ItemNumber));

            // Add the removed product positions to the new package
            var addableContentItem = contentItem.DeepClone();
            // Only the moved amount goes to the target; the clone carries the rest of the source
            // item's data.
            addableContentItem.Quantity = quantityToRepack;
            targetPackage.AddContentItems(addableContentItem.YieldToArray());

            PublishRepackEvents(sourcePackage, targetPackage, contentItem, quantityToRepack);
        }

        // Runs once after the loop with the collected items, so the history gets one entry per
        // direction rather than one per item.
        FillHistory(sourcePackage.PackageContainerId, targetPackage.PackageContainerId, itemsWithQuantityToRepack);
    }

    /// <summary>
    /// Both events use the order key from the source package's shipping conditions. Packaging
    /// material events carry no quantity, while position events carry the moved quantity and pass
    /// empty strings and null for their remaining arguments.
    /// </summary>
    private void PublishRepackEvents(IPackageContainer sourcePackage, IPackageContainer targetPackage,
        IPackageContentItem contentItem, decimal quantity)
    {
        var shippingPosKey = sourcePackage.GetShippingConditions().kAuftrag;
        var articleId = contentItem.ItemId.kArtikel;

        var sourcePackageNumber = sourcePackage.PackageIdentModel.PackageId;
        var targetPackageNumber = targetPackage.PackageIdentModel.PackageId;
        if (contentItem.ContentType == ContentType.PackagingMaterial)
        {
            _packingEventPublisher.RaisePackagingMaterialRemoved(shippingPosKey, articleId, sourcePackageNumber);
            _packingEventPublisher.RaisePackagingMaterialAdded(shippingPosKey, articleId, targetPackageNumber);
        }
        else
        {
            _packingEventPublisher.RaisePositionRemoved(shippingPosKey, articleId, quantity, "", "", null,
                                                        sourcePackageNumber);
            _packingEventPublisher.RaisePositionAdded(shippingPosKey, articleId, quantity, "", "", null, targetPackageNumber);
        }
    }

    /// <inheritdoc />
    public void RepackAllItems(IPackageContainer sourcePackage, IPackageContainer targetPackage)
    {
        // Selects every content item of the source with its whole quantity.
        Repack(sourcePackage, targetPackage, sourcePackage.GetAllContents().Select(x => new RepackContentItem(x.PosId, x.Quantity,
                                                                                                               x.ContentType,
                                                                                                               x.ItemNumber)).ToList());
    }

    /// <inheritdoc />
    public IReadOnlyCollection<IRepackContentItem> GetContentItemChangelogForPackage(int packageId)
    {
        // Flattens the item lists of this package's entries, newest entry first; a package that
        // was both source and target yields negative and positive quantities side by side.
        return _packageItemsChangelog.Where(x => x.PackageId == packageId).OrderByDescending(o => o.Timestamp).SelectMany(o => o.ItemIdQuantity).ToReadOnly();
    }

    public IReadOnlyCollection<IPackageItemsChangeLog> GetContentItemChangelog()
    {
        return _packageItemsChangelog.OrderByDescending(o => o.Timestamp).ToReadOnly();
    }
    #endregion //Methods
}
