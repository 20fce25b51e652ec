/*
 * Hands the bin location list query to IBinLocationQueryRepository.QueryBinLocations and returns
 * that queryable inside a completed task. The handler keeps no state besides the repository and
 * does no work of its own, so any filtering or enumeration is left to the caller.
 */
using CYLATRO.Framework.CQRS.Queries.Abstractions;
using CYLATRO.Framework.Core.Telemetry;
using CYLATRO.WMS.Domain.Contracts.BinLocationManagement;
using CYLATRO.WMS.Domain.Contracts.BinLocationManagement.Models;
using CYLATRO.WMS.Domain.Contracts.BinLocationManagement.Queries;

namespace CYLATRO.WMS.Domain.BinLocationManagement.Queries;

/// <summary>
/// Handles queries that return all available bin locations.
/// </summary>
public sealed class QueryBinLocationsQueryHandler : IQueryHandler<QueryBinLocationsQuery, IQueryable<IBinLocationListItem>?>
{
    /// <summary>
    /// Set once in the constructor and only read afterwards.
    /// </summary>
    private readonly IBinLocationQueryRepository _queryRepository;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="queryRepository">The bin location query repository.</param>
    public QueryBinLocationsQueryHandler(IBinLocationQueryRepository queryRepository)
    {
        _queryRepository = queryRepository;
    }

    /// <inheritdoc/>
    public Task<IQueryable<IBinLocationListItem>?> HandleAsync(
        [Instrument] QueryBinLocationsQuery query,
        CancellationToken cancellationToken = default)
    {
        // A null from the repository passes through unchanged, as the nullable return type allows.
        // The token goes unused because nothing here is asynchronous.
        return Task.FromResult(_queryRepository.QueryBinLocations(query));
    }
}
