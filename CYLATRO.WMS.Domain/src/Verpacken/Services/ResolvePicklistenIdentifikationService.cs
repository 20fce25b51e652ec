/*
 * Resolves a scan input to one pick list for a user. It first asks IBoxenRepository for matches by
 * status for that user, falls back to a lookup by picking trolley id when that finds nothing, and
 * throws NoPicklistForScanInputException when both are empty. The result is built from the first
 * match only.
 */
using CYLATRO.WMS.Domain.Contracts.Verpacken;
using CYLATRO.WMS.Domain.Contracts.Verpacken.Queries;
using CYLATRO.WMS.Domain.Contracts.Verpacken.Results;

namespace CYLATRO.WMS.Domain.Verpacken.Services;

/// <inheritdoc />
public class ResolvePicklistenIdentifikationService : IResolvePicklistenIdentifikationService
{
    private readonly IBoxenRepository _boxenRepository;

    /// <inheritdoc />
    public ResolvePicklistenIdentifikationService(IBoxenRepository boxenRepository)
    {
        _boxenRepository = boxenRepository;
    }

    /// <inheritdoc />
    public async Task<ResolvePicklistenIdentifikationResult> ResolveAsync(
        ResolvePicklistenIdentifikationQuery query,
        CancellationToken cancellationToken = default)
    {
        var picklisten = await _boxenRepository
            .GetPicklisteByStatusForBenutzerAsync(
                query.Eingabe,
                query.KWarenLager,
                query.IsAdmin,
                query.KBenutzer,
                cancellationToken)
            .ConfigureAwait(false);

        // The fallback runs only when the first result is empty. If the status lookup finds
        // anything, the trolley lookup is skipped, even when it would also match.
        if (picklisten.Count == 0)
        {
            picklisten = await _boxenRepository
                .GetPicklisteByPickingTrolleyIdAsync(
                    query.Eingabe,
                    query.KWarenLager,
                    query.IsAdmin,
                    query.KBenutzer,
                    cancellationToken)
                .ConfigureAwait(false);
        }

        if (picklisten.Count == 0)
        {
            throw new NoPicklistForScanInputException(query.Eingabe);
        }

        // When several pick lists match, for example three, only the first in the order the
        // repository returned is used and the others are dropped.
        var firstPickliste = picklisten.First();
        return new ResolvePicklistenIdentifikationResult
        {
            KPickliste = firstPickliste.kPickliste,
            AnzahlAuftraege = firstPickliste.AnzahlAuftraege,
            KAuftrag = firstPickliste.kAuftrag,
            PicklisteNr = firstPickliste.cPicklisteNr
        };
    }
}
