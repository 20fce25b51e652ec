/*
 * Validates an UpdateWarehouseZoneMetadataCommand in two stages. Before the rules run,
 * ValidateAsync loads the zone through a GetZoneByIdQuery and stores it in the injected
 * UpdateWarehouseZoneMetadataContext. The ZoneId rule then asks HasZone whether that stored zone
 * is non-null. Because the context is the injected instance, anything else holding it sees the
 * loaded zone.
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

/// <summary>
/// Validator for updating warehouse zone metadata.
/// </summary>
internal sealed class UpdateWarehouseZoneMetadataCommandValidator : FluentValidationCommandValidator<UpdateWarehouseZoneMetadataCommand>
{
    private readonly IQueriesMediator _mediator;
    private readonly UpdateWarehouseZoneMetadataContext _context;

    /// <summary>
    /// Initializes a new instance of the <see cref="UpdateWarehouseZoneMetadataCommandValidator"/> class.
    /// </summary>
    public UpdateWarehouseZoneMetadataCommandValidator(
        IQueriesMediator mediator,
        ICommandContext<UpdateWarehouseZoneMetadataCommand> context)
    {
        _mediator = mediator;
        // The cast requires the registered ICommandContext for this command to be an
        // UpdateWarehouseZoneMetadataContext; any other implementation throws InvalidCastException
        // here.
        _context = (UpdateWarehouseZoneMetadataContext)context;

        RuleFor(x => x.ZoneId)
            .MustBeExistingZone(HasZone);
    }

    /// <inheritdoc />
    public override async Task<ValidationResult> ValidateAsync(
        ValidationContext<UpdateWarehouseZoneMetadataCommand> context,
        CancellationToken cancellation = default)
    {
        // This must run before base.ValidateAsync, because HasZone only reads _context.Zone.
        // Without this step the rule would evaluate against a zone that was never loaded.
        await PreValidateAsync(context.InstanceToValidate, cancellation).ConfigureAwait(false);

        return await base.ValidateAsync(context, cancellation).ConfigureAwait(false);
    }

    private async Task PreValidateAsync(
        UpdateWarehouseZoneMetadataCommand command,
        CancellationToken cancellationToken)
    {
        var zone = await _mediator.QueryAsync(
            new GetZoneByIdQuery
            {
                ZoneId = command.ZoneId
            },
            cancellationToken).ConfigureAwait(false);

        // If the query returns null, Zone stays null and HasZone returns false.
        _context.Zone = zone;
    }

    private bool HasZone() => _context.Zone != null;
}
