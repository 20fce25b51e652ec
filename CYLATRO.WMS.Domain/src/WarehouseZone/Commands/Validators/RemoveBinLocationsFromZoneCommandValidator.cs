/*
 * Validates a remove-bin-locations command by resolving its zone before rule evaluation. The
 * overridden ValidateAsync awaits a GetZoneByIdQuery, keeps the result on the shared
 * RemoveBinLocationsFromZoneContext, and then delegates to the base validator. There, the ZoneId
 * rule fails when the stored zone is null.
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
    RemoveBinLocationsFromZoneCommandValidator
    : FluentValidationCommandValidator<RemoveBinLocationsFromZoneCommand>,
        ICommandValidator<RemoveBinLocationsFromZoneCommand>
{
    private readonly IQueriesMediator _mediator;
    private readonly RemoveBinLocationsFromZoneContext _context;

    public RemoveBinLocationsFromZoneCommandValidator(
        IQueriesMediator mediator,
        ICommandContext<RemoveBinLocationsFromZoneCommand> context
    )
    {
        _mediator = mediator;
        // The context arrives through the generic interface but is cast to its concrete type so
        // Zone can be set. A mismatched registration throws here.
        _context = (RemoveBinLocationsFromZoneContext)context;

        // The condition is evaluated lazily against _context.Zone, not against the command, so it
        // depends on the prior lookup.
        RuleFor(x => x.ZoneId)
            .MustBeExistingZone(() => _context.Zone != null);
    }

    public override async Task<ValidationResult> ValidateAsync(
        ValidationContext<RemoveBinLocationsFromZoneCommand> context,
        CancellationToken cancellation = default
    )
    {
        await PreValidateAsync(context.InstanceToValidate, cancellation).ConfigureAwait(false);
        return await base.ValidateAsync(context, cancellation).ConfigureAwait(false);
    }

    private async Task PreValidateAsync(RemoveBinLocationsFromZoneCommand command, CancellationToken cancellationToken)
    {
        // The query result, null included, overwrites Zone on every validation call, so the rule
        // always sees the zone for this command's ZoneId.
        _context.Zone = await _mediator.QueryAsync(
                new GetZoneByIdQuery { ZoneId = command.ZoneId },
                cancellationToken
            )
            .ConfigureAwait(false);
    }
}
