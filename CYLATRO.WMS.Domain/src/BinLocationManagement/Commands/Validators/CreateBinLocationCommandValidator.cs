/*
 * Checks a create command for four things: a warehouse that is present and valid, a name of 1 to
 * 50 characters, a type, and a name not already used in that warehouse, looked up through the
 * query mediator.
 */
using FluentValidation;
using CYLATRO.Framework.CQRS.Commands.Abstractions;
using CYLATRO.Framework.CQRS.Queries.Abstractions;
using CYLATRO.WMS.Domain.BinLocationManagement.ValidationRules;
using CYLATRO.WMS.Domain.Contracts.BinLocationManagement.Commands;
using CYLATRO.WMS.Domain.Contracts.BinLocationManagement.Queries;

namespace CYLATRO.WMS.Domain.BinLocationManagement.Commands.Validators;

internal sealed class CreateBinLocationCommandValidator : FluentValidationCommandValidator<CreateBinLocationCommand>, ICommandValidator<CreateBinLocationCommand>
{
    public CreateBinLocationCommandValidator(IQueriesMediator mediator)
    {
        // A missing WarehouseId is reported as required; the identifier rule runs only when it is present.
        RuleFor(x => x.WarehouseId)
            .NotNull()
            .WithErrorCode("BIN_LOCATION_VALIDATION_FAILED")
            .WithMessage("Warehouse is required.");

        RuleFor(x => (int)x.WarehouseId.GetIdentifier())
            .MustBeValidWarehouseId()
            .When(x => x.WarehouseId != null);

        // Each failure has its own message but shares the error code. For example, a 51-character
        // name fails only the length check, while an empty one fails NotEmpty.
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

        // The uniqueness query runs only when there is a warehouse and a non-empty name, so it is
        // never sent with either one missing. A name over 50 characters is still queried.
        RuleFor(x => x.Name)
            .MustAsync(async (command, name, ct) =>
            {
                var nameInUse = await mediator.QueryAsync<bool>(
                    new IsBinLocationNameInUseQuery
                    {
                        WarehouseId = command.WarehouseId,
                        Name = name,
                        ExcludeBinLocationId = null
                    }, ct).ConfigureAwait(false);

                // The query answers whether the name is in use, so the rule passes only when it
                // returns false.
                return !nameInUse;
            })
            .When(x => x.WarehouseId != null && !string.IsNullOrEmpty(x.Name))
            .WithErrorCode("BIN_LOCATION_NAME_DUPLICATE")
            .WithMessage("A bin location with this name already exists in the warehouse.");
    }
}
