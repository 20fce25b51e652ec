/*
 * Returns the bin location that GetBinLocationByIdQueryValidator has already loaded into the
 * shared GetBinLocationByIdQueryContext, so the handler does no lookup of its own. The validator
 * must run first on the same context instance. It throws when no bin location exists for the ID
 * and otherwise stores the one it found in the context, which this handler then wraps in a
 * completed task.
 */
using CYLATRO.Framework.CQRS.Queries.Abstractions;
using CYLATRO.Framework.Core.Telemetry;
using CYLATRO.WMS.Domain.BinLocationManagement.Queries.Contexts;
using CYLATRO.WMS.Domain.Contracts.BinLocationManagement.Models;
using CYLATRO.WMS.Domain.Contracts.BinLocationManagement.Queries;

namespace CYLATRO.WMS.Domain.BinLocationManagement.Queries;

/// <summary>
/// Handles queries that return a bin location with the assigned ID.
/// </summary>
internal sealed class GetBinLocationByIdQueryHandler
    : IQueryHandler<GetBinLocationByIdQuery, IBinLocationListItem>
{
    private readonly GetBinLocationByIdQueryContext _context;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="context">The query context.</param>
    public GetBinLocationByIdQueryHandler(
        IQueryContext<GetBinLocationByIdQuery> context)
    {
        // The cast requires the injected context to be a GetBinLocationByIdQueryContext; any other
        // IQueryContext implementation throws InvalidCastException when the handler is
        // constructed.
        _context = (GetBinLocationByIdQueryContext) context;
    }

    /// <inheritdoc/>
    public Task<IBinLocationListItem?> HandleAsync(
        [Instrument] GetBinLocationByIdQuery query,
        CancellationToken cancellationToken = default)
    {
        // This reads the value the validator stored and makes no repository call. The query
        // argument and the cancellation token are not used.
        return Task.FromResult(_context.BinLocation)!;
    }
}
