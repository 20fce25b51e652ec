/*
 * Validates an activation command in two steps: it first loads the bin location through the query
 * mediator into the shared activation context, then checks that the location exists.
 */
using FluentValidation;
using CYLATRO.Framework.CQRS.Commands.Abstractions;
using CYLATRO.Framework.CQRS.Queries.Abstractions;
using CYLATRO.WMS.Domain.BinLocationManagement.Commands.Contexts;
using CYLATRO.WMS.Domain.BinLocationManagement.ValidationRules;
using CYLATRO.WMS.Domain.Contracts.BinLocationManagement.Commands;
using CYLATRO.WMS.Domain.Contracts.BinLocationManagement.Queries;

namespace CYLATRO.WMS.Domain.BinLocationManagement.Commands.Validators;

internal sealed class ActivateBinLocationCommandValidator : FluentValidationCommandValidator<ActivateBinLocationCommand>, ICommandValidator<ActivateBinLocationCommand>
{
    private readonly IQueriesMediator _mediator;
    private readonly ActivateBinLocationContext _context;

    public ActivateBinLocationCommandValidator(
        IQueriesMediator mediator,
        ICommandContext<ActivateBinLocationCommand> context)
    {
        _mediator = mediator;
        // The cast to the concrete type gives access to BinLocation, and a different context
        // implementation throws InvalidCastException.
        _context = (ActivateBinLocationContext)context;

        // The lambda is evaluated at validation time, not here, so it sees whatever
        // PreValidateAsync stored.
        RuleFor(x => x.BinLocationId)
            .MustBeExistingBinLocation(() => _context.BinLocation != null);
    }

    public override async Task<FluentValidation.Results.ValidationResult> ValidateAsync(
        ValidationContext<ActivateBinLocationCommand> context,
        CancellationToken cancellation = default)
    {
        // The lookup must finish before the base rules run, or the existence rule would read an
        // unset context.
        await PreValidateAsync(context.InstanceToValidate, cancellation).ConfigureAwait(false);
        return await base.ValidateAsync(context, cancellation).ConfigureAwait(false);
    }

    private async Task PreValidateAsync(ActivateBinLocationCommand command, CancellationToken cancellationToken)
    {
        var binLocation = await _mediator
            .QueryAsync(new GetBinLocationByIdQuery { BinLocationId = command.BinLocationId }, cancellationToken)
            .ConfigureAwait(false);

        // A null result is stored as well, which makes the existence rule fail.
        _context.BinLocation = binLocation;
    }
}
