/*
 * Carries the zone loaded by GetZoneByIdQueryValidator to GetZoneByIdQueryHandler, so the handler
 * needs no repository lookup.
 */
using CYLATRO.Framework.CQRS.Queries.Abstractions;
using CYLATRO.WMS.Domain.Contracts.WarehouseZone.Models;
using CYLATRO.WMS.Domain.Contracts.WarehouseZone.Queries;

namespace CYLATRO.WMS.Domain.WarehouseZone.Queries.Contexts;

internal sealed class GetZoneByIdQueryContext : IQueryContext<GetZoneByIdQuery>
{
    public IWarehouseZoneListItem Zone { get; set; }
}
