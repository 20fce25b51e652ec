/*
 * Checks a delete-zone command against a zone that is loaded on demand. ValidateAsync first
 * queries the zone by ZoneId and writes the result onto the DeleteWarehouseZoneContext shared with
 * the rule. Only then does it run the base rules, which pass when that zone is non-null.
 */
using FluentValidation;
using FluentValidation.Results;
using CYLATRO.Framework.CQRS.Commands.Abstractions;
using CYLATRO.Framework.CQRS.Queries.Abstractions;
using CYLATRO.WMS.Domain.Contracts.WarehouseZone.Commands;
using CYLATRO.WMS.Domain.Contracts.WarehouseZone.Models;
using CYLATRO.WMS.Domain.Contracts.WarehouseZone.Queries;
using CYLATRO.WMS.Domain.WarehouseZone.Commands.Contexts;
using CYLATRO.WMS.Domain.WarehouseZone.ValidationRules;

namespace CYLATRO.WMS.Domain.WarehouseZone.Commands.Validators;

internal sealed class
    DeleteWarehouseZoneCommandValidator
    : FluentValidationCommandValidator<DeleteWarehouseZoneCommand>,
        ICommandValidator<DeleteWarehouseZoneCommand>
{
    private readonly IQueriesMediator _mediator;
    private readonly DeleteWarehouseZoneContext _context;

    public DeleteWarehouseZoneCommandValidator(
        IQueriesMediator mediator,
        ICommandContext<DeleteWarehouseZoneCommand> context
    )
    {
        _mediator = mediator;
        // The cast requires the registered context to be DeleteWarehouseZoneContext; any other
        // implementation makes construction throw InvalidCastException.
        _context = (DeleteWarehouseZoneContext)context;

        // The rule reads _context.Zone through a closure, so its outcome depends on what
        // PreValidateAsync stored before the base validation ran.
        RuleFor(x => x.ZoneId)
            .MustBeExistingZone(() => _context.Zone != null);
    }

    public override async Task<ValidationResult> ValidateAsync(
        ValidationContext<DeleteWarehouseZoneCommand> context,
        CancellationToken cancellation = default
    )
    {
        // Reordering these two awaits would evaluate the rule before Zone is assigned.
        await PreValidateAsync(context.InstanceToValidate, cancellation).ConfigureAwait(false);
        return await base.ValidateAsync(context, cancellation).ConfigureAwait(false);
    }

    private async Task PreValidateAsync(DeleteWarehouseZoneCommand command, CancellationToken cancellationToken)
    {
        _context.Zone = await _mediator.QueryAsync(
                new GetZoneByIdQuery { ZoneId = command.ZoneId },
                cancellationToken
            )
            .ConfigureAwait(false);
    }
}
