using CYLATRO.Framework.CQRS.Queries.Abstractions;
using CYLATRO.Framework.Core.Telemetry;
using CYLATRO.WMS.Domain.Contracts.BinLocationOccupancy;
using CYLATRO.WMS.Domain.Contracts.BinLocationOccupancy.Models;
using CYLATRO.WMS.Domain.Contracts.BinLocationOccupancy.Queries;

namespace CYLATRO.WMS.Domain.BinLocationOccupancy.Queries;

/// <summary>
/// Handles queries that return the bin location occupancy of a warehouse.
/// </summary>
public sealed class QueryBinLocationOccupancyQueryHandler : IQueryHandler<QueryBinLocationOccupancyQuery, IQueryable<IBinLocationOccupancyItem>>
{
    /// <summary>
    /// Only dependency; the handler holds no state of its own.
    /// </summary>
    private readonly IBinLocationOccupancyQueryRepository _queryRepository;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="queryRepository">The bin location occupancy query repository.</param>
    public QueryBinLocationOccupancyQueryHandler(IBinLocationOccupancyQueryRepository queryRepository)
    {
        _queryRepository = queryRepository;
    }

    /// <inheritdoc />
    public Task<IQueryable<IBinLocationOccupancyItem>> HandleAsync(
        [Instrument] QueryBinLocationOccupancyQuery query,
        CancellationToken cancellationToken = default)
    {
        // The warehouse ID is only range-checked by the validator; this handler itself performs no
        // checks.
        return Task.FromResult(_queryRepository.QueryBinLocationOccupancy(query.WarehouseId));
    }
}
