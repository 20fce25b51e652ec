/*
 * Answers a shipping method query by passing the query and cancellation token to the injected
 * package completion service and returning that task directly, without awaiting it in this
 * handler.
 */
using CYLATRO.Framework.CQRS.Queries.Abstractions;
using CYLATRO.WMS.Domain.Contracts.Shipment.PackageCompletion;
using CYLATRO.WMS.Domain.Contracts.Shipment.PackageCompletion.Queries;

namespace CYLATRO.WMS.Domain.Shipment.PackageCompletion.QueryHandlers;

public class GetShippingMethodQueryHander : IQueryHandler<ShippingMethodQuery, IReadOnlyCollection<IShippingMethod>>
{
    private readonly IPackageCompletionService _packageCompletionService;

    public GetShippingMethodQueryHander(IPackageCompletionService packageCompletionService)
    {
        _packageCompletionService = packageCompletionService;
    }

    /// <inheritdoc />
    public Task<IReadOnlyCollection<IShippingMethod>> HandleAsync(ShippingMethodQuery query,
        CancellationToken cancellationToken = default) =>
        _packageCompletionService.GetShippingMethodsAsync(query, cancellationToken);
}
