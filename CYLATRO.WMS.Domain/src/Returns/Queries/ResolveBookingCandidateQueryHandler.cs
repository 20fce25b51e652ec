/*
 * Maps the candidate rows of a booking-candidate query onto domain candidates and lets
 * ReturnPositionSelectionEvaluator pick one. The evaluator's result is then flattened into a DTO.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.Framework.CQRS.Queries.Abstractions;
using CYLATRO.WMS.Domain.Contracts.Returns;
using CYLATRO.WMS.Domain.Contracts.Returns.Queries;
using CYLATRO.Shared.Patterns.Maybe;

namespace CYLATRO.WMS.Domain.Returns.Queries;

/// <summary>
/// Pure in-memory handler that delegates to the existing
/// <see cref="ReturnPositionSelectionEvaluator"/>. No DB-Connection needed.
/// </summary>
internal sealed class ResolveBookingCandidateQueryHandler
    : IQueryHandler<ResolveBookingCandidateQuery, BookingCandidateResolutionDto>
{
    public Task<BookingCandidateResolutionDto> HandleAsync(
        ResolveBookingCandidateQuery query,
        CancellationToken cancellationToken = default)
    {
        var domainCandidates = query.Candidates
            .Select(c => (IReturnBookingCandidate)new ReturnBookingCandidate
            {
                OrderPositionKey = c.OrderPositionKey,
                Quantity = c.Quantity,
                OpenQuantity = c.OpenQuantity
            })
            .ToList();

        // Example: keys 7 and 3, each with Quantity 2 and OpenQuantity 2, with 3 requested. Both
        // are open, identical and untouched, so after sorting key 3 is auto-selected, and
        // ExceedsOpenQuantity is true because 3 > 2.
        var result = ReturnPositionSelectionEvaluator.Evaluate(domainCandidates, query.RequestedQuantity);

        // 0 stands for no auto-selected position, which is also what the DTO gets when
        // NoOpenPosition or RequiresDialog is set.
        var autoSelectedKey = result.AutoSelected.HasValue
            ? result.AutoSelected.ForceGetValue().OrderPositionKey
            : 0;

        var dto = new BookingCandidateResolutionDto
        {
            NoOpenPosition = result.NoOpenPosition,
            RequiresDialog = result.RequiresDialog,
            AutoSelectedOrderPositionKey = autoSelectedKey,
            ExceedsOpenQuantity = result.ExceedsOpenQuantity
        };

        return Task.FromResult(dto);
    }
}
