/*
 * Checks a bin location delete request by first fetching the location through the query mediator,
 * then running a rule that the fetch found it. The result is stored on the command context and
 * read lazily by the rule, so the fetch must complete before the base rules run.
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

internal sealed class DeleteBinLocationCommandValidator : FluentValidationCommandValidator<DeleteBinLocationCommand>
{
    private readonly IQueriesMediator _mediator;
    private readonly DeleteBinLocationContext _context;

    public DeleteBinLocationCommandValidator(
        IQueriesMediator mediator,
        ICommandContext<DeleteBinLocationCommand> context)
    {
        _mediator = mediator;
        // Throws InvalidCastException if the injected context is not a DeleteBinLocationContext.
        _context = (DeleteBinLocationContext)context;
        // The lambda runs at validation time, after PreValidateAsync, so a null query result fails
        // the rule.
        RuleFor(x => x.BinLocationId)
            .MustBeExistingBinLocation(() => _context.BinLocation != null);
    }

    public override async Task<ValidationResult> ValidateAsync(
        ValidationContext<DeleteBinLocationCommand> context,
        CancellationToken cancellation = default)
    {
        // Skipping this step would make the rule test whatever BinLocation the context already
        // held.
        await PreValidateAsync(context.InstanceToValidate, cancellation).ConfigureAwait(false);
        return await base.ValidateAsync(context, cancellation).ConfigureAwait(false);
    }

    private async Task PreValidateAsync(
        DeleteBinLocationCommand command,
        CancellationToken cancellationToken)
    {
        var binLocation = await _mediator.QueryAsync(
                new GetBinLocationByIdQuery { BinLocationId = command.BinLocationId },
                cancellationToken)
            .ConfigureAwait(false);

        // Kept on the context instance, which the rule's lambda and any other holder of that
        // instance can read.
        _context.BinLocation = binLocation;
    }
}
