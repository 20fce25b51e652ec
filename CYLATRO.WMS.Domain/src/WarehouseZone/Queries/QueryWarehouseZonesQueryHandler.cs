/*
 * Answers the warehouse zones query by returning the repository's zone list for the query's
 * warehouse id as an IQueryable.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.Framework.CQRS.Queries.Abstractions;
using CYLATRO.WMS.Domain.Contracts.WarehouseZone;
using CYLATRO.WMS.Domain.Contracts.WarehouseZone.Models;
using CYLATRO.WMS.Domain.Contracts.WarehouseZone.Queries;

namespace CYLATRO.WMS.Domain.WarehouseZone.Queries;

public sealed class QueryWarehouseZonesQueryHandler
    : IQueryHandler<QueryWarehouseZonesQuery, IQueryable<IWarehouseZoneListItem>>
{
    private readonly IWarehouseZoneQueryRepository _queryRepository;

    public QueryWarehouseZonesQueryHandler(IWarehouseZoneQueryRepository queryRepository)
    {
        _queryRepository = queryRepository;
    }

    public Task<IQueryable<IWarehouseZoneListItem>> HandleAsync(
        QueryWarehouseZonesQuery query,
        CancellationToken cancellationToken = default)
    {
        // Task.FromResult wraps the IQueryable in a completed task without awaiting anything, and
        // the cancellation token is not used; whether the query executes here or when the caller
        // enumerates it depends on the repository.
        return Task.FromResult(_queryRepository.QueryWarehouseZones(query.WarehouseId));
    }
}
