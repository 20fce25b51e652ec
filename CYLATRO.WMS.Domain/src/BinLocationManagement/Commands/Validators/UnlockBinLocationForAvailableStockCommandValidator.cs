/*
 * Validates an unlock-for-available-stock command in two steps. ValidateAsync first fetches the
 * bin location by ID through the query mediator and stores it in the shared command context. It
 * then runs the FluentValidation rules, whose existence check reads that stored value. The lookup
 * must come before base validation, or the rule would see a null or outdated BinLocation.
 */
using FluentValidation;
using FluentValidation.Results;
using CYLATRO.Framework.CQRS.Commands.Abstractions;
using CYLATRO.Framework.CQRS.Queries.Abstractions;
using CYLATRO.WMS.Domain.BinLocationManagement.Commands.Contexts;
using CYLATRO.WMS.Domain.BinLocationManagement.ValidationRules;
using CYLATRO.WMS.Domain.Contracts.BinLocationManagement.Commands;
using CYLATRO.WMS.Domain.Contracts.BinLocationManagement.Queries;

namespace CYLATRO.WMS.Domain.BinLocationManagement.Commands.Validators;

internal sealed class UnlockBinLocationForAvailableStockCommandValidator
  : FluentValidationCommandValidator<UnlockBinLocationForAvailableStockCommand>,
    ICommandValidator<UnlockBinLocationForAvailableStockCommand>
{
  private readonly IQueriesMediator _mediator;
  private readonly UnlockBinLocationForAvailableStockContext _context;

  public UnlockBinLocationForAvailableStockCommandValidator(
      IQueriesMediator mediator,
      ICommandContext<UnlockBinLocationForAvailableStockCommand> context)
  {
    _mediator = mediator;
    // The cast requires the injected context to be an UnlockBinLocationForAvailableStockContext.
    // Any other implementation throws InvalidCastException during construction.
    _context = (UnlockBinLocationForAvailableStockContext) context;

    // The lambda is evaluated at validation time, so it sees the value PreValidateAsync stored
    // rather than the value present at construction.
    RuleFor(x => x.BinLocationId)
      .MustBeExistingBinLocation(() => _context.BinLocation is not null);
  }

  public override async Task<ValidationResult> ValidateAsync(
    ValidationContext<UnlockBinLocationForAvailableStockCommand> context,
    CancellationToken cancellation = default)
  {
    await PreValidateAsync(context.InstanceToValidate, cancellation).ConfigureAwait(false);

    return await base.ValidateAsync(context, cancellation).ConfigureAwait(false);
  }

  private async Task PreValidateAsync(
        UnlockBinLocationForAvailableStockCommand command,
        CancellationToken cancellationToken)
  {
    var query = new GetBinLocationByIdQuery { BinLocationId = command.BinLocationId };

    // A null result from the query makes the existence rule fail.
    _context.BinLocation = await _mediator.QueryAsync(query, cancellationToken).ConfigureAwait(false);
  }
}
