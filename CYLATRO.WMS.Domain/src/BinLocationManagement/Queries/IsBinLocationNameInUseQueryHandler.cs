using CYLATRO.Framework.CQRS.Queries.Abstractions;
using CYLATRO.Framework.Core.Telemetry;
using CYLATRO.WMS.Domain.Contracts.BinLocationManagement;
using CYLATRO.WMS.Domain.Contracts.BinLocationManagement.Queries;

namespace CYLATRO.WMS.Domain.BinLocationManagement.Queries;

/// <summary>
/// Handles queries that returns a value indicating whether a bin location name is in use.
/// </summary>
internal sealed class IsBinLocationNameInUseQueryHandler :
    IQueryHandler<IsBinLocationNameInUseQuery, bool>
{
    private readonly IBinLocationQueryRepository _queryRepository;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="queryRepository">The bin location query repository.</param>
    public IsBinLocationNameInUseQueryHandler(IBinLocationQueryRepository queryRepository)
    {
        _queryRepository = queryRepository;
    }

    /// <inheritdoc/>
    public Task<bool> HandleAsync(
        [Instrument] IsBinLocationNameInUseQuery query,
        CancellationToken cancellationToken = default)
    {
        // ExcludeBinLocationId lets an existing bin location keep its own name without the check
        // reporting that name as taken.
        return Task.FromResult(_queryRepository.IsNameInUse(query.WarehouseId, query.Name, query.ExcludeBinLocationId));
    }
}
