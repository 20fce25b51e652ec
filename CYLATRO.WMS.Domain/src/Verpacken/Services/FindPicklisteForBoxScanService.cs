/*
 * Turns a scanned input into a PicklisteKey. It first treats the input as a number via
 * FindPicklisteByNrAsync, and only when that throws NoPicklisteForNrException does it retry the
 * same input as a picking trolley name.
 */
using CYLATRO.Data.Contracts.Keys;
using CYLATRO.WMS.Domain.Contracts.Verpacken;
using CYLATRO.WMS.Domain.Contracts.Verpacken.Queries;

namespace CYLATRO.WMS.Domain.Verpacken.Services;

/// <inheritdoc />
public class FindPicklisteForBoxScanService : IFindPicklisteForBoxScanService
{
    private readonly IBoxenRepository _boxenRepository;

    /// <inheritdoc />
    public FindPicklisteForBoxScanService(IBoxenRepository boxenRepository)
    {
        _boxenRepository = boxenRepository;
    }

    /// <inheritdoc />
    public async Task<PicklisteKey> FindAsync(
        FindPicklisteForBoxScanQuery query,
        CancellationToken cancellationToken = default)
    {
        try
        {
            return await _boxenRepository
                .FindPicklisteByNrAsync(query.ScanInput, cancellationToken)
                .ConfigureAwait(false);
        }
        catch (NoPicklisteForNrException)
        {
            // Any exception from this second lookup, including a miss, propagates to the caller.
            // Other exceptions from the first lookup are not caught and skip this fallback.
            return await _boxenRepository
                .FindPicklisteByPickingTrolleyNameAsync(query.ScanInput, cancellationToken)
                .ConfigureAwait(false);
        }
    }
}
