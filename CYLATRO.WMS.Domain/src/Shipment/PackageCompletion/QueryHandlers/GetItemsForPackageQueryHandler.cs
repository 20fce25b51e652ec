/*
 * Returns the items of a package for a package items query, and falls back to the delivery note's
 * items when the package lookup finds none. Both lookups go through the injected package
 * completion service, one after the other.
 */
using CYLATRO.Framework.CQRS.Queries.Abstractions;
using CYLATRO.WMS.Domain.Contracts.Shipment.PackageCompletion;
using CYLATRO.WMS.Domain.Contracts.Shipment.PackageCompletion.Queries;

namespace CYLATRO.WMS.Domain.Shipment.PackageCompletion.QueryHandlers;

public class GetItemsForPackageQueryHandler : IQueryHandler<PackageItemsQuery, IReadOnlyCollection<IPackageItemData>>
{
    private readonly IPackageCompletionService _packageCompletionService;

    public GetItemsForPackageQueryHandler(IPackageCompletionService packageCompletionService)
    {
        _packageCompletionService = packageCompletionService;
    }

    /// <inheritdoc />
    public async Task<IReadOnlyCollection<IPackageItemData>> HandleAsync(PackageItemsQuery query,
        CancellationToken cancellationToken = default)
    {
        var items = await _packageCompletionService.GetItemsForPackageAsync(query, cancellationToken)
            .ConfigureAwait(false);

        // Only an empty first result triggers the second lookup, whose result is returned even if
        // it is also empty.
        if (items.Count == 0)
        {
            items = await _packageCompletionService.GetItemsFromDeliveryNoteAsync(query, cancellationToken).ConfigureAwait(false);
        }

        return items;
    }
}
