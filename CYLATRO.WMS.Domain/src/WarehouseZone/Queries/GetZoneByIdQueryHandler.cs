/*
 * Answers a zone-by-id query by returning the zone that GetZoneByIdQueryValidator has already
 * placed in the shared query context. It gives a meaningful result only after that validator ran
 * successfully on the same context instance.
 */
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.Framework.CQRS.Queries.Abstractions;
using CYLATRO.WMS.Domain.Contracts.WarehouseZone.Models;
using CYLATRO.WMS.Domain.Contracts.WarehouseZone.Queries;
using CYLATRO.WMS.Domain.WarehouseZone.Queries.Contexts;

namespace CYLATRO.WMS.Domain.WarehouseZone.Queries;

internal sealed class GetZoneByIdQueryHandler
    : IQueryHandler<GetZoneByIdQuery, IWarehouseZoneListItem>
{
    private readonly GetZoneByIdQueryContext _context;

    public GetZoneByIdQueryHandler(IQueryContext<GetZoneByIdQuery> context)
    {
        // Throws InvalidCastException if the injected query context is not
        // GetZoneByIdQueryContext.
        _context = (GetZoneByIdQueryContext)context;
    }

    public Task<IWarehouseZoneListItem> HandleAsync(GetZoneByIdQuery query, CancellationToken cancellationToken = default)
    {
        // No repository call happens here; the result is exactly the context's Zone, null if
        // nothing set it.
        return Task.FromResult(_context.Zone);
    }
}
