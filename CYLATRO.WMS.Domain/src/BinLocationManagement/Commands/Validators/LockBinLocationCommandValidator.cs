/*
 * Checks a bin location lock request in two phases. The location is first looked up by its id
 * through the query mediator and written onto the command context. The base rules then run, and
 * their existence check reads that context field.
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

internal sealed class LockBinLocationCommandValidator : FluentValidationCommandValidator<LockBinLocationCommand>
{
    private readonly IQueriesMediator _mediator;
    private readonly LockBinLocationContext _context;

    public LockBinLocationCommandValidator(
        IQueriesMediator mediator,
        ICommandContext<LockBinLocationCommand> context)
    {
        _mediator = mediator;
        // The injected context must be a LockBinLocationContext; any other type fails this cast
        // with InvalidCastException.
        _context = (LockBinLocationContext)context;
        // The check is deferred and only reads the field once validation runs, so it passes only
        // when the lookup returned a bin location.
        RuleFor(x => x.BinLocationId)
            .MustBeExistingBinLocation(() => _context.BinLocation != null);
    }

    public override async Task<ValidationResult> ValidateAsync(
        ValidationContext<LockBinLocationCommand> context,
        CancellationToken cancellation = default)
    {
        // Order matters: the rule depends on the field set here, so this call must precede the
        // base validation.
        await PreValidateAsync(context.InstanceToValidate, cancellation).ConfigureAwait(false);
        return await base.ValidateAsync(context, cancellation).ConfigureAwait(false);
    }

    private async Task PreValidateAsync(
        LockBinLocationCommand command,
        CancellationToken cancellationToken)
    {
        var binLocation = await _mediator.QueryAsync(
                new GetBinLocationByIdQuery { BinLocationId = command.BinLocationId },
                cancellationToken)
            .ConfigureAwait(false);

        // Null is stored as is when no location matches the id, which the existence rule then
        // reports.
        _context.BinLocation = binLocation;
    }
}
