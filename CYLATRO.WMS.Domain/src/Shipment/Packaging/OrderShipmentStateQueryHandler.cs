/*
 * Answers an OrderShipmentStateQuery by loading the order's shipment state from the repository via
 * its AuftragKey. It then converts that state into KomplettAusgeliefertStatus with Mapster's
 * Adapt.
 */
using CYLATRO.Data.Contracts.TransferObjects.Verkauf;
using CYLATRO.Framework.CQRS.Queries.Abstractions;
using CYLATRO.WMS.Domain.Contracts.Shipment.OrderShipmentState;
using CYLATRO.WMS.Domain.Contracts.Shipment.PackageCompletion.Queries;
using Mapster;

namespace CYLATRO.WMS.Domain.Shipment.Packaging;

public class OrderShipmentStateQueryHandler(IOrderShipmentStateRepository orderShipmentStateRepository) : IQueryHandler<OrderShipmentStateQuery, KomplettAusgeliefertStatus>
{
    public async Task<KomplettAusgeliefertStatus> HandleAsync(OrderShipmentStateQuery query, CancellationToken cancellationToken = default)
    {
        // The repository call is awaited before Adapt runs, so the mapping works on the loaded
        // state rather than on the task.
        return (await orderShipmentStateRepository.GetOrderShipmentStateAsync(query.AuftragKey, cancellationToken).ConfigureAwait(false)).Adapt<KomplettAusgeliefertStatus>();
    }
}
