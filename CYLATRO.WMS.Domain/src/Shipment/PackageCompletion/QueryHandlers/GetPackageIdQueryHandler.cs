/*
 * Answers a package id query with a read-only collection of package completion records by awaiting
 * the injected package completion service, adding no filtering or mapping of its own.
 */
using CYLATRO.Framework.CQRS.Queries.Abstractions;
using CYLATRO.WMS.Domain.Contracts.Shipment.PackageCompletion;
using CYLATRO.WMS.Domain.Contracts.Shipment.PackageCompletion.Queries;

namespace CYLATRO.WMS.Domain.Shipment.PackageCompletion.QueryHandlers;

/// <summary>
/// The result is a collection of records, not a single id, so one query can yield several packages.
/// </summary>
public class GetPackageIdQueryHandler : IQueryHandler<PackageIdQuery, IReadOnlyCollection<IPackageCompletionData>>
{
    private readonly IPackageCompletionService _packageCompletionService;

    public GetPackageIdQueryHandler(IPackageCompletionService packageCompletionService)
    {
        _packageCompletionService = packageCompletionService;
    }

    /// <inheritdoc />
    public async Task<IReadOnlyCollection<IPackageCompletionData>> HandleAsync(PackageIdQuery query,
        CancellationToken cancellationToken = default) =>
        await _packageCompletionService.GetPackageIdsAsync(query, cancellationToken).ConfigureAwait(false);
}
