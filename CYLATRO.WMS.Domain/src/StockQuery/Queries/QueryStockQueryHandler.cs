/*
 * Answers a stock query. It requires a bin location or an article filter, unwraps the key objects
 * into plain ids, and hands all filters to IStockQueryRepository.QueryStock, whose IQueryable is
 * returned in a completed Task.
 */
using System.Linq;
using CYLATRO.Framework.CQRS.Queries.Abstractions;
using CYLATRO.WMS.Domain.Contracts.Exceptions.StockQuery;
using CYLATRO.WMS.Domain.Contracts.StockQuery;
using CYLATRO.WMS.Domain.Contracts.StockQuery.Models;
using CYLATRO.WMS.Domain.Contracts.StockQuery.Queries;

namespace CYLATRO.WMS.Domain.StockQuery.Queries;

/// <summary>
/// Query handler for <see cref="QueryStockQuery"/>.
/// </summary>
internal sealed class QueryStockQueryHandler : IQueryHandler<QueryStockQuery, IQueryable<IStockEntryItem>>
{
    private readonly IStockQueryRepository _queryRepository;

    /// <summary>
    /// Initializes a new instance of the <see cref="QueryStockQueryHandler"/> class.
    /// </summary>
    /// <param name="queryRepository">The stock query repository.</param>
    public QueryStockQueryHandler(IStockQueryRepository queryRepository)
    {
        _queryRepository = queryRepository;
    }

    /// <inheritdoc />
    public Task<IQueryable<IStockEntryItem>> HandleAsync(
        QueryStockQuery query,
        CancellationToken cancellationToken = default)
    {
        // At least one of the two key filters must be set. For example, a query with only a
        // BatchNumber or a best-before range, and with neither BinLocationId nor ArticleId, throws
        // STOCK_QUERY_FILTER_REQUIRED.
        if (query.BinLocationId == null && query.ArticleId == null)
        {
            throw new StockQueryException("STOCK_QUERY_FILTER_REQUIRED");
        }

        var warehouseId = (int)query.WarehouseId.GetIdentifier();
        // A missing key filter becomes a null id rather than an exception, so the repository
        // receives null for whichever of the two filters was not given.
        var binLocationId = query.BinLocationId?.kWarenLagerPlatz;
        var articleId = query.ArticleId?.kArtikel;

        return Task.FromResult(
            _queryRepository.QueryStock(
                warehouseId,
                binLocationId,
                articleId,
                query.BatchNumber,
                query.SerialNumber,
                query.BestBeforeDateFrom,
                query.BestBeforeDateTo));
    }
}
