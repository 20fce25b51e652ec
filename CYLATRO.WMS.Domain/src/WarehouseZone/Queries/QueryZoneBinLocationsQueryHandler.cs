/*
 * Answers the query for a zone's bin locations by returning the repository's IQueryable for the
 * query's zone id.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.Framework.CQRS.Queries.Abstractions;
using CYLATRO.WMS.Domain.Contracts.WarehouseZone;
using CYLATRO.WMS.Domain.Contracts.WarehouseZone.Models;
using CYLATRO.WMS.Domain.Contracts.WarehouseZone.Queries;

namespace CYLATRO.WMS.Domain.WarehouseZone.Queries;

public sealed class QueryZoneBinLocationsQueryHandler
    : IQueryHandler<QueryZoneBinLocationsQuery, IQueryable<IZoneBinLocationItem>>
{
    private readonly IWarehouseZoneQueryRepository _queryRepository;

    public QueryZoneBinLocationsQueryHandler(IWarehouseZoneQueryRepository queryRepository)
    {
        _queryRepository = queryRepository;
    }

    public Task<IQueryable<IZoneBinLocationItem>> HandleAsync(
        QueryZoneBinLocationsQuery query,
        CancellationToken cancellationToken = default)
    {
        // Nothing is awaited and the cancellation token goes unused; the caller receives the
        // IQueryable in a completed task, and any filtering or paging it adds is applied on that
        // IQueryable.
        return Task.FromResult(_queryRepository.QueryZoneBinLocations(query.ZoneId));
    }
}
