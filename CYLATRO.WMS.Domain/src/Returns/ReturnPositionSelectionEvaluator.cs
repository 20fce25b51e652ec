using System.Collections.Generic;
using System.Linq;
using CYLATRO.Shared.Patterns.Maybe;

namespace CYLATRO.WMS.Domain.Returns;

/// <summary>
/// Domain service that determines which order position(s) a scanned serial number
/// or a scanned document should be booked against. The result drives whether the
/// GUI can book silently, must ask the user, or has nothing to do.
/// </summary>
public static class ReturnPositionSelectionEvaluator
{
    /// <summary>
    /// Evaluates the set of candidates and returns a <see cref="ReturnPositionSelectionResult"/>
    /// describing the next UI action.
    /// </summary>
    /// <param name="candidates">Order positions eligible for the return.</param>
    /// <param name="requestedQuantity">Quantity the user requested to book (1 for serial, N for document).</param>
    public static ReturnPositionSelectionResult Evaluate(
        IReadOnlyList<IReturnBookingCandidate> candidates,
        decimal requestedQuantity)
    {
        // Fully booked candidates are dropped. Sorting by OrderPositionKey makes the auto-selected
        // candidate the one with the lowest key, e.g. keys 7 and 4 give 4.
        var openCandidates = candidates
            .Where(candidate => candidate.OpenQuantity > decimal.Zero)
            .OrderBy(candidate => candidate.OrderPositionKey)
            .ToList();

        // This also covers an empty candidate list.
        if (openCandidates.Count == 0)
        {
            return new ReturnPositionSelectionResult
            {
                NoOpenPosition = true
            };
        }

        // Several open positions can still be booked silently if they are indistinguishable. For
        // example, two lines with Quantity 2 and OpenQuantity 2 select the lower key. Lines with
        // Quantity 2 and OpenQuantity 1 open a dialog instead.
        if (openCandidates.Count == 1 || AreIdenticalAndUntouched(openCandidates))
        {
            var selected = openCandidates[0];
            return new ReturnPositionSelectionResult
            {
                AutoSelected = new May<IReturnBookingCandidate>(selected),
                ExceedsOpenQuantity = requestedQuantity > selected.OpenQuantity
            };
        }

        return new ReturnPositionSelectionResult
        {
            RequiresDialog = true
        };
    }

    private static bool AreIdenticalAndUntouched(IReadOnlyList<IReturnBookingCandidate> openCandidates)
    {
        // The caller guarantees at least one candidate, so indexing [0] is valid here.
        var first = openCandidates[0];

        // Every candidate must match the first one and must be untouched, meaning nothing has been
        // booked on it yet (OpenQuantity equals Quantity).
        return openCandidates.All(candidate =>
            candidate.Quantity == first.Quantity &&
            candidate.OpenQuantity == first.OpenQuantity &&
            candidate.OpenQuantity == candidate.Quantity);
    }
}
