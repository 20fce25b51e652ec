/*
 * Resolves a PicklisteKey for a box scan by forwarding the whole query and the cancellation token
 * to IFindPicklisteForBoxScanService.FindAsync. The handler adds no checks of its own, and any
 * exception from the service reaches the caller unchanged.
 */
using CYLATRO.Data.Contracts.Keys;
using CYLATRO.Framework.CQRS.Queries.Abstractions;
using CYLATRO.WMS.Domain.Contracts.Verpacken;
using CYLATRO.WMS.Domain.Contracts.Verpacken.Queries;

namespace CYLATRO.WMS.Domain.Verpacken.QueryHandlers;

/// <summary>
/// Query handler for <see cref="FindPicklisteForBoxScanQuery"/>.
/// </summary>
public class FindPicklisteForBoxScanQueryHandler : IQueryHandler<FindPicklisteForBoxScanQuery, PicklisteKey>
{
    private readonly IFindPicklisteForBoxScanService _findPicklisteForBoxScanService;

    /// <summary>
    /// Initializes a new instance of the <see cref="FindPicklisteForBoxScanQueryHandler"/> class.
    /// </summary>
    public FindPicklisteForBoxScanQueryHandler(IFindPicklisteForBoxScanService findPicklisteForBoxScanService)
    {
        _findPicklisteForBoxScanService = findPicklisteForBoxScanService;
    }

    /// <inheritdoc />
    public async Task<PicklisteKey> HandleAsync(
        FindPicklisteForBoxScanQuery query,
        CancellationToken cancellationToken = default)
    {
        // The await only unwraps the service's result, so the handler returns exactly the key the
        // service finds.
        return await _findPicklisteForBoxScanService
            .FindAsync(query, cancellationToken)
            .ConfigureAwait(false);
    }
}
