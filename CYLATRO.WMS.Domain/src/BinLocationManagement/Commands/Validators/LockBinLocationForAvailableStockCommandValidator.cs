/*
 * Checks a request to lock a bin location for available stock by loading the location and then
 * confirming it exists. ValidateAsync awaits a mediator query for the id and saves the result on
 * the command context. Only after that does it run the base rules, whose existence check reads the
 * saved value.
 */
using System.Threading;
using System.Threading.Tasks;
using FluentValidation;
using FluentValidation.Results;
using CYLATRO.Framework.CQRS.Commands.Abstractions;
using CYLATRO.Framework.CQRS.Queries.Abstractions;
using CYLATRO.WMS.Domain.BinLocationManagement.Commands.Contexts;
using CYLATRO.WMS.Domain.BinLocationManagement.ValidationRules;
using CYLATRO.WMS.Domain.Contracts.BinLocationManagement.Commands;
using CYLATRO.WMS.Domain.Contracts.BinLocationManagement.Queries;

namespace CYLATRO.WMS.Domain.BinLocationManagement.Commands.Validators;

internal sealed class LockBinLocationForAvailableStockCommandValidator : FluentValidationCommandValidator<LockBinLocationForAvailableStockCommand>
{
    private readonly IQueriesMediator _mediator;
    private readonly LockBinLocationForAvailableStockContext _context;

    public LockBinLocationForAvailableStockCommandValidator(
        IQueriesMediator mediator,
        ICommandContext<LockBinLocationForAvailableStockCommand> context)
    {
        _mediator = mediator;
        // Only a LockBinLocationForAvailableStockContext is accepted; another context type throws
        // InvalidCastException on this cast.
        _context = (LockBinLocationForAvailableStockContext)context;
        // The predicate reads the context when the rule executes, not when it is declared here, so
        // it sees the loaded location.
        RuleFor(x => x.BinLocationId)
            .MustBeExistingBinLocation(() => _context.BinLocation != null);
    }

    public override async Task<ValidationResult> ValidateAsync(
        ValidationContext<LockBinLocationForAvailableStockCommand> context,
        CancellationToken cancellation = default)
    {
        // Must run before the base call, or the existence rule would read a BinLocation this run
        // never loaded.
        await PreValidateAsync(context.InstanceToValidate, cancellation).ConfigureAwait(false);
        return await base.ValidateAsync(context, cancellation).ConfigureAwait(false);
    }

    private async Task PreValidateAsync(
        LockBinLocationForAvailableStockCommand command,
        CancellationToken cancellationToken)
    {
        var binLocation = await _mediator.QueryAsync(
                new GetBinLocationByIdQuery { BinLocationId = command.BinLocationId },
                cancellationToken)
            .ConfigureAwait(false);

        // A missing location leaves null here, which makes the existence rule fail.
        _context.BinLocation = binLocation;
    }
}
