/*
 * Validates an add-bin-locations command in two steps. First it loads the zone named by ZoneId
 * through the query mediator and stores it on the shared command context. Then it runs the
 * FluentValidation rules, whose existence check reads that stored zone.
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
    AddBinLocationsToZoneCommandValidator
    : FluentValidationCommandValidator<AddBinLocationsToZoneCommand>,
        ICommandValidator<AddBinLocationsToZoneCommand>
{
    private readonly IQueriesMediator _mediator;
    private readonly AddBinLocationsToZoneContext _context;

    public AddBinLocationsToZoneCommandValidator(
        IQueriesMediator mediator,
        ICommandContext<AddBinLocationsToZoneCommand> context
    )
    {
        _mediator = mediator;
        // The downcast throws InvalidCastException unless the injected context is an
        // AddBinLocationsToZoneContext, the concrete type whose Zone this validator writes.
        _context = (AddBinLocationsToZoneContext)context;

        RuleFor(x => x.ZoneId)
            .MustBeExistingZone(() => _context.Zone != null);
    }

    public override async Task<ValidationResult> ValidateAsync(
        ValidationContext<AddBinLocationsToZoneCommand> context,
        CancellationToken cancellation = default
    )
    {
        // The lookup has to come before base validation, because the existence rule only inspects
        // the zone this call stores.
        await PreValidateAsync(context.InstanceToValidate, cancellation).ConfigureAwait(false);
        return await base.ValidateAsync(context, cancellation).ConfigureAwait(false);
    }

    private async Task PreValidateAsync(AddBinLocationsToZoneCommand command, CancellationToken cancellationToken)
    {
        _context.Zone = await _mediator.QueryAsync(
                new GetZoneByIdQuery { ZoneId = command.ZoneId },
                cancellationToken
            )
            .ConfigureAwait(false);
    }
}
