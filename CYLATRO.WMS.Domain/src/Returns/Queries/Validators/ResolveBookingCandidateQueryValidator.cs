using FluentValidation;
using CYLATRO.Framework.CQRS.Queries.Abstractions;
using CYLATRO.WMS.Domain.Contracts.Returns.Queries;

namespace CYLATRO.WMS.Domain.Returns.Queries.Validators;

/// <summary>
/// Validates that the requested quantity is greater than zero — pure guard clause.
/// </summary>
internal sealed class ResolveBookingCandidateQueryValidator
    : FluentValidationQueryValidator<ResolveBookingCandidateQuery>
{
    public ResolveBookingCandidateQueryValidator()
    {
        // Zero or negative quantities are rejected before evaluation. Otherwise
        // ExceedsOpenQuantity would be meaningless, because a requested quantity of 0 never
        // exceeds anything.
        RuleFor(x => x.RequestedQuantity)
            .Must(value => value > decimal.Zero)
            .WithErrorCode("RESOLVE_BOOKING_CANDIDATE_INVALID_QUANTITY")
            .WithMessage("RequestedQuantity must be greater than zero.");
    }
}
