/*
 * Answers the zone types query by returning the repository's zone type list as an IQueryable.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.Framework.CQRS.Queries.Abstractions;
using CYLATRO.WMS.Domain.Contracts.WarehouseZone;
using CYLATRO.WMS.Domain.Contracts.WarehouseZone.Models;
using CYLATRO.WMS.Domain.Contracts.WarehouseZone.Queries;

namespace CYLATRO.WMS.Domain.WarehouseZone.Queries;

public sealed class QueryZoneTypesQueryHandler
    : IQueryHandler<QueryZoneTypesQuery, IQueryable<ZoneTypeDto>>
{
    private readonly IWarehouseZoneQueryRepository _queryRepository;

    public QueryZoneTypesQueryHandler(IWarehouseZoneQueryRepository queryRepository)
    {
        _queryRepository = queryRepository;
    }

    public Task<IQueryable<ZoneTypeDto>> HandleAsync(
        QueryZoneTypesQuery query,
        CancellationToken cancellationToken = default)
    {
        // The query object carries nothing that is read here; the result is the same call to
        // GetZoneTypes for every request, wrapped in a completed task.
        return Task.FromResult(_queryRepository.GetZoneTypes());
    }
}
