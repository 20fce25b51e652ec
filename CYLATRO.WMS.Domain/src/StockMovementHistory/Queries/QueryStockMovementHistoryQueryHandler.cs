/*
 * Answers a stock movement history query by passing its warehouse, time range, article, and source
 * and target bin location filters unchanged to IStockMovementHistoryQueryRepository, then
 * returning the IQueryable the repository produces.
 */
using System.Linq;
using CYLATRO.Framework.CQRS.Queries.Abstractions;
using CYLATRO.WMS.Domain.Contracts.StockMovementHistory;
using CYLATRO.WMS.Domain.Contracts.StockMovementHistory.Models;
using CYLATRO.WMS.Domain.Contracts.StockMovementHistory.Queries;

namespace CYLATRO.WMS.Domain.StockMovementHistory.Queries;

/// <summary>
/// Query handler for <see cref="QueryStockMovementHistoryQuery"/>.
/// </summary>
internal sealed class QueryStockMovementHistoryQueryHandler
    : IQueryHandler<QueryStockMovementHistoryQuery, IQueryable<IStockMovementHistoryItem>>
{
    private readonly IStockMovementHistoryQueryRepository _queryRepository;

    /// <summary>
    /// Initializes a new instance of the <see cref="QueryStockMovementHistoryQueryHandler"/> class.
    /// </summary>
    /// <param name="queryRepository">The stock movement history query repository.</param>
    public QueryStockMovementHistoryQueryHandler(IStockMovementHistoryQueryRepository queryRepository)
    {
        _queryRepository = queryRepository;
    }

    /// <inheritdoc />
    public Task<IQueryable<IStockMovementHistoryItem>> HandleAsync(
        QueryStockMovementHistoryQuery query,
        CancellationToken cancellationToken = default)
    {
        // Nothing is awaited here: the repository's IQueryable is wrapped in an already-completed
        // Task. The cancellationToken is therefore not consulted, and any filtering or execution
        // is left to the repository and to whoever enumerates the result.
        return Task.FromResult(
            _queryRepository.QueryStockMovementHistory(
                query.WarehouseId,
                query.StartTime,
                query.EndTime,
                query.Article,
                query.SourceBinLocation,
                query.TargetBinLocation));
    }
}
