/*
 * Validates a get-by-ID query in two stages and, when both pass, loads the bin location for the
 * handler. First the FluentValidation rules check that an ID is present and that its identifier is
 * greater than zero; the repository lookup runs only after these pass. A missing bin location
 * throws BinLocationException rather than adding a validation failure. A bin location that is
 * found is stored in the shared GetBinLocationByIdQueryContext, which
 * GetBinLocationByIdQueryHandler later returns.
 */
using FluentValidation;
using FluentValidation.Results;
using CYLATRO.Framework.CQRS.Queries.Abstractions;
using CYLATRO.WMS.Domain.BinLocationManagement.Queries.Contexts;
using CYLATRO.WMS.Domain.BinLocationManagement.ValidationRules;
using CYLATRO.WMS.Domain.Contracts.BinLocationManagement;
using CYLATRO.WMS.Domain.Contracts.BinLocationManagement.Queries;
using CYLATRO.WMS.Domain.Contracts.Exceptions.BinLocationManagement;

namespace CYLATRO.WMS.Domain.BinLocationManagement.Queries.Validators;

/// <summary>
/// Validates <see cref="GetBinLocationByIdQuery"/> instances.
/// </summary>
internal sealed class GetBinLocationByIdQueryValidator : FluentValidationQueryValidator<GetBinLocationByIdQuery>
{
    private readonly IBinLocationQueryRepository _queryRepository;
    private readonly GetBinLocationByIdQueryContext _context;

    /// <summary>
    /// Constructor.
    /// </summary>
    public GetBinLocationByIdQueryValidator(
        IBinLocationQueryRepository queryRepository,
        IQueryContext<GetBinLocationByIdQuery> context)
    {
        _queryRepository = queryRepository;
        // The handler casts the same way; both must receive the same context instance, or the
        // loaded bin location never reaches the handler.
        _context = (GetBinLocationByIdQueryContext) context;

        RuleFor(x => x.BinLocationId)
            .NotNull();

        // The When guard keeps GetIdentifier from being called on a null ID, which the NotNull
        // rule above already reports. An identifier of 0 fails with
        // BIN_LOCATION_INVALID_BIN_LOCATION_ID.
        When(
            x => x.BinLocationId is not null,
            () => RuleFor(x => (int) x.BinLocationId.GetIdentifier())
                .MustBeValidBinLocationId());
    }

    /// <inheritdoc/>
    public override async Task<ValidationResult> ValidateAsync(
        ValidationContext<GetBinLocationByIdQuery> context,
        CancellationToken cancellationToken = default)
    {
        ValidationResult result = await base.ValidateAsync(context, cancellationToken).ConfigureAwait(false);
        // Returning early keeps the repository from ever seeing a null or non-positive ID.
        if (!result.IsValid)
        {
            return result;
        }

        // BinLocationId cannot be null here because the NotNull rule passed.
        var binLocation = _queryRepository.GetBinLocationById(context.InstanceToValidate.BinLocationId!);
        if (binLocation is null)
        {
            throw new BinLocationException("BIN_LOCATION_NOT_FOUND");
        }

        // Writing to the context is a side effect of validation and happens only on success.
        _context.BinLocation = binLocation;
        return result;
    }
}
