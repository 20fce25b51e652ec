/*
 * Validates a bin location metadata update. ValidateAsync first loads the current bin location by
 * ID into the shared context, then runs the rules. The rules require an existing bin location, a
 * non-empty name of at most 50 characters and a type. When the name changes, they also require
 * that no other bin location in the same warehouse already uses it. The uniqueness rule takes the
 * warehouse and the excluded ID from the loaded bin location, so it depends on the lookup having
 * run first.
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

/// <summary>
/// Validates <see cref="UpdateBinLocationMetadataCommand"/>.
/// </summary>
internal sealed class UpdateBinLocationMetadataCommandValidator
  : FluentValidationCommandValidator<UpdateBinLocationMetadataCommand>,
    ICommandValidator<UpdateBinLocationMetadataCommand>
{
  private readonly IQueriesMediator _mediator;
  private readonly UpdateBinLocationMetadataContext _context;

  public UpdateBinLocationMetadataCommandValidator(
      IQueriesMediator mediator,
      ICommandContext<UpdateBinLocationMetadataCommand> context)
  {
    _mediator = mediator;
    // The cast requires the injected context to be an UpdateBinLocationMetadataContext; any other
    // type throws InvalidCastException here.
    _context = (UpdateBinLocationMetadataContext) context;

    RuleFor(x => x.BinLocationId)
      .MustBeExistingBinLocation(() => _context.BinLocation is not null);

    // Empty and overlong names share one error code, so only the message tells the two failures
    // apart.
    RuleFor(x => x.Name)
      .NotEmpty()
      .WithErrorCode("BIN_LOCATION_VALIDATION_FAILED")
      .WithMessage("Bin location name must not be empty.")
      .MaximumLength(50)
      .WithErrorCode("BIN_LOCATION_VALIDATION_FAILED")
      .WithMessage("Bin location name must not exceed 50 characters.");

    RuleFor(x => x.Type)
      .NotNull()
      .WithErrorCode("BIN_LOCATION_VALIDATION_FAILED")
      .WithMessage("Bin location type is required.");

    // Example: renaming bin 7 from "A-01" to "A-02" asks whether "A-02" is used in bin 7's
    // warehouse by any bin other than 7. Keeping "A-01" skips the query. The comparison is
    // ordinal, so changing only case, as in "a-01", is still checked.
    RuleFor(x => x.Name)
      .MustAsync(async (command, name, ct) =>
      {
        // The null-forgiving operator is backed by the When condition, which skips this rule
        // whenever no bin location was loaded.
        var binLocation = _context.BinLocation!;
        var query = new IsBinLocationNameInUseQuery
        {
          WarehouseId = binLocation.WarehouseId,
          Name = name,
          ExcludeBinLocationId = binLocation.BinLocationId
        };

        // The query reports whether the name is taken, so the rule passes only when the query
        // returns false.
        return !await mediator.QueryAsync(query, ct).ConfigureAwait(false);
      }).When(x => _context.BinLocation is not null
                   && !string.IsNullOrEmpty(x.Name)
                   && !string.Equals(_context.BinLocation.Name, x.Name, StringComparison.Ordinal))
      .WithErrorCode("BIN_LOCATION_NAME_DUPLICATE")
      .WithMessage("A bin location with this name already exists in the warehouse.");
  }

  public override async Task<ValidationResult> ValidateAsync(
    ValidationContext<UpdateBinLocationMetadataCommand> context,
    CancellationToken cancellation = default)
  {
    await PreValidateAsync(context.InstanceToValidate, cancellation).ConfigureAwait(false);

    return await base.ValidateAsync(context, cancellation).ConfigureAwait(false);
  }

  private async Task PreValidateAsync(
        UpdateBinLocationMetadataCommand command,
        CancellationToken cancellationToken)
  {
    var query = new GetBinLocationByIdQuery { BinLocationId = command.BinLocationId };

    _context.BinLocation = await _mediator.QueryAsync(query, cancellationToken).ConfigureAwait(false);
  }
}
