/*
 * Passes the statuses query to IBinLocationQueryRepository.GetBinLocationStatuses and wraps the
 * queryable it returns in a completed task. The handler adds no filtering or I/O of its own, so
 * the caller gets the repository's queryable unchanged and decides how to filter, page or
 * enumerate it.
 */
using CYLATRO.Framework.CQRS.Queries.Abstractions;
using CYLATRO.Framework.Core.Telemetry;
using CYLATRO.WMS.Domain.Contracts.BinLocationManagement;
using CYLATRO.WMS.Domain.Contracts.BinLocationManagement.Models;
using CYLATRO.WMS.Domain.Contracts.BinLocationManagement.Queries;

namespace CYLATRO.WMS.Domain.BinLocationManagement.Queries;

/// <summary>
/// Handles queries that return all available bin location statuses.
/// </summary>
public sealed class GetBinLocationStatusesQueryHandler :
    IQueryHandler<GetBinLocationStatusesQuery, IQueryable<BinLocationStatusDto>?>
{
    /// <summary>
    /// The injected repository is the handler's only state.
    /// </summary>
    private readonly IBinLocationQueryRepository _queryRepository;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="queryRepository">The bin location query repository.</param>
    public GetBinLocationStatusesQueryHandler(IBinLocationQueryRepository queryRepository)
    {
        _queryRepository = queryRepository;
    }

    /// <inheritdoc/>
    public Task<IQueryable<BinLocationStatusDto>?> HandleAsync(
        [Instrument] GetBinLocationStatusesQuery query,
        CancellationToken cancellationToken = default)
    {
        // Task.FromResult completes at once, so the cancellation token is not checked. A null
        // result from the repository is returned as is, which the nullable return type allows.
        return Task.FromResult(_queryRepository.GetBinLocationStatuses(query));
    }
}
