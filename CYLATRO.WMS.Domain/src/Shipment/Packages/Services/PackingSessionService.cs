using CYLATRO.Shared.Extensions;
using CYLATRO.WMS.Domain.Contracts.Shipment;
using CYLATRO.WMS.Domain.Contracts.Shipment.Packages;
using CYLATRO.WMS.Domain.Contracts.Shipment.Packages.Services;
using CYLATRO.WMS.Events.Contracts.Packing;
using CYLATRO.WMS.Events.Contracts.Shipping;

namespace CYLATRO.WMS.Domain.Shipment.Packages.Services;

/// <summary>
/// Publishes packing lifecycle events for an order: start, full or partial booking, package weights
/// and, for freight shipping methods, the label start.
/// </summary>
public class PackingSessionService : IPackingSessionService
{
    #region Ctor

    public PackingSessionService(IWmsShipmentApplicationService shipmentApplicationService,
        IPackingEventPublisher packingEventPublisher,
        IShipmentEventPublisher shippingEventPublisher)
    {
        CodeGuard.ArgumentNotNull(shipmentApplicationService);
        CodeGuard.ArgumentNotNull(packingEventPublisher);
        CodeGuard.ArgumentNotNull(shippingEventPublisher);

        _shipmentApplicationService = shipmentApplicationService;
        _packingEventPublisher = packingEventPublisher;
        _shippingEventPublisher = shippingEventPublisher;
    }
    #endregion //Ctor

    #region Properties and instance
    private readonly IWmsShipmentApplicationService _shipmentApplicationService;
    private readonly IPackingEventPublisher _packingEventPublisher;
    private readonly IShipmentEventPublisher _shippingEventPublisher;
    #endregion //Properties and instance

    #region Internal Methods

    /// <summary>
    /// Creates an entry to indicate that a packing process for a pick list and specifik order begins.
    /// </summary>
    /// <param name="pickListId">The id of the related pick list.</param>
    /// <param name="orderId">the id of the related order key.</param>
    public void StartOrder(int pickListId, int orderId)
    {
        _packingEventPublisher.RaiseOrderStarted(pickListId, orderId);
    }

    /// <summary>
    /// Creates an entry to indicate that a packing process for a pick list and specifik order completes.
    /// </summary>
    /// <param name="orderId">the id of the related order.</param>
    /// <param name="deliveryNoteId">The id of the delivery note related to the order.</param>
    /// <param name="isPartialDelivery">True, when the order is only partially booked.</param>
    /// <param name="shippingMethodId">The id of the related shipping method.</param>
    /// <param name="packages">Containers to publish the weight for.</param>
    public void CompleteOrderBooking(int orderId, int deliveryNoteId, bool isPartialDelivery, int shippingMethodId,
        IReadOnlyList<IPackageContainer> packages)
    {
        CodeGuard.ArgumentNotNull(packages);

        // Exactly one booking event is raised per call, chosen by the partial flag, before any
        // weight event.
        if (isPartialDelivery)
        {
            _packingEventPublisher.RaiseOrderBookedPartially(orderId, deliveryNoteId);
        }
        else
        {
            _packingEventPublisher.RaiseOrderBooked(orderId, deliveryNoteId);
        }

        // One weight event per package; an empty list raises none and then starts the label with
        // an empty shipment list.
        foreach (var c in packages)
        {
            _packingEventPublisher.RaiseWeightUpdated(orderId, c.PackageIdentModel.PackageId, c.FinalWeight);
        }

        // A shipping method id of zero or below skips the freight lookup entirely, so no label
        // event is raised.
        if (shippingMethodId > 0 && _shipmentApplicationService.IsFreightShipmentActiveForShippingMethod(shippingMethodId))
        {
            // Only packages whose shipment key is no longer new have a shipment to label; the
            // others are left out.
            var listOfCreatedShipments = packages.Where(p => !p.VersandKey.IsNew()).Select(p => p.VersandKey.kVersand).ToList();
            _shippingEventPublisher.RaiseLabelStarted(orderId, listOfCreatedShipments);
        }
    }

    #endregion
}
