/*
 * Answers the shipping box types query by returning the repository's queryable of box types inside
 * an already completed task. The query's fields and the cancellation token are not read.
 */
using CYLATRO.Framework.CQRS.Queries.Abstractions;
using CYLATRO.WMS.Domain.Contracts.ShippingBox;
using CYLATRO.WMS.Domain.Contracts.ShippingBox.Models;
using CYLATRO.WMS.Domain.Contracts.ShippingBox.Queries;

namespace CYLATRO.WMS.Domain.ShippingBox.Handlers;

public sealed class QueryShippingBoxTypesQueryHandler : IQueryHandler<QueryShippingBoxTypesQuery, IQueryable<IShippingBoxTypeItem>>
{
    private readonly IShippingBoxQueryRepository _queryRepository;

    public QueryShippingBoxTypesQueryHandler(IShippingBoxQueryRepository queryRepository)
    {
        this._queryRepository = queryRepository;
    }

    public Task<IQueryable<IShippingBoxTypeItem>> HandleAsync(QueryShippingBoxTypesQuery query, CancellationToken cancellationToken = default)
    {
        return Task.FromResult<IQueryable<IShippingBoxTypeItem>>(this._queryRepository.QueryShippingBoxTypes());
    }
}
