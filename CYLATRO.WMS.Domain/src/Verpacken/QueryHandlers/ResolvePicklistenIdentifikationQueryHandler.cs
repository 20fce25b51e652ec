/*
 * Forwards a ResolvePicklistenIdentifikationQuery and its cancellation token to
 * IResolvePicklistenIdentifikationService.ResolveAsync and returns the resulting
 * ResolvePicklistenIdentifikationResult as is. All lookup rules and errors, such as the exception
 * for a scan input that matches nothing, therefore come from the service.
 */
using CYLATRO.Framework.CQRS.Queries.Abstractions;
using CYLATRO.WMS.Domain.Contracts.Verpacken;
using CYLATRO.WMS.Domain.Contracts.Verpacken.Queries;
using CYLATRO.WMS.Domain.Contracts.Verpacken.Results;

namespace CYLATRO.WMS.Domain.Verpacken.QueryHandlers;

/// <summary>
/// Query handler for <see cref="ResolvePicklistenIdentifikationQuery"/>.
/// </summary>
public class ResolvePicklistenIdentifikationQueryHandler
    : IQueryHandler<ResolvePicklistenIdentifikationQuery, ResolvePicklistenIdentifikationResult>
{
    private readonly IResolvePicklistenIdentifikationService _service;

    /// <summary>
    /// Initializes a new instance of the <see cref="ResolvePicklistenIdentifikationQueryHandler"/> class.
    /// </summary>
    public ResolvePicklistenIdentifikationQueryHandler(IResolvePicklistenIdentifikationService service)
    {
        _service = service;
    }

    /// <inheritdoc />
    public async Task<ResolvePicklistenIdentifikationResult> HandleAsync(
        ResolvePicklistenIdentifikationQuery query,
        CancellationToken cancellationToken = default)
    {
        // No extra validation happens here; the query reaches the service exactly as the caller
        // built it.
        return await _service
            .ResolveAsync(query, cancellationToken)
            .ConfigureAwait(false);
    }
}
