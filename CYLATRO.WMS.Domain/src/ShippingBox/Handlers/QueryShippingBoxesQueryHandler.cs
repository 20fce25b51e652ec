using CYLATRO.Framework.CQRS.Queries.Abstractions;
using CYLATRO.WMS.Domain.Contracts.ShippingBox;
using CYLATRO.WMS.Domain.Contracts.ShippingBox.Models;
using CYLATRO.WMS.Domain.Contracts.ShippingBox.Queries;

namespace CYLATRO.WMS.Domain.ShippingBox.Handlers;

/// <summary>
/// Query handler for <see cref="QueryShippingBoxesQuery"/>.
/// </summary>
public sealed class QueryShippingBoxesQueryHandler
    : IQueryHandler<QueryShippingBoxesQuery, IQueryable<IShippingBoxListItem>>
{
    private readonly IShippingBoxQueryRepository _queryRepository;

    /// <summary>
    /// Initializes a new instance of the <see cref="QueryShippingBoxesQueryHandler"/> class.
    /// </summary>
    /// <param name="queryRepository">The query repository.</param>
    public QueryShippingBoxesQueryHandler(IShippingBoxQueryRepository queryRepository)
    {
        _queryRepository = queryRepository;
    }

    /// <inheritdoc />
    public Task<IQueryable<IShippingBoxListItem>> HandleAsync(
        QueryShippingBoxesQuery query,
        CancellationToken cancellationToken = default)
    {
        // The query is returned unexecuted and filtered only by warehouse; callers compose further
        // filters and paging before it runs.
        return Task.FromResult(_queryRepository.QueryShippingBoxes(query.WarehouseId));
    }
}
