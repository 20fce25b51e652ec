/*
 * Moves an existing shipping box to a new bin location. It loads the box through
 * IShippingBoxRepository, rebuilds a ShippingBoxAggregate from the stored DTO, and lets the
 * aggregate's AssignToLocation decide whether the move is allowed. It then writes a new DTO back
 * with SaveAsync. A failed load or a rejection by the aggregate surfaces as a ShippingBoxException
 * carrying an error code, and nothing is saved in either case.
 */
using CYLATRO.Framework.CQRS.Commands.Abstractions;
using CYLATRO.WMS.Domain.Contracts.ShippingBox;
using CYLATRO.WMS.Domain.Contracts.ShippingBox.Commands;
using CYLATRO.WMS.Domain.Contracts.ShippingBox.Models;
using Microsoft.Extensions.Logging;
using CYLATRO.WMS.Domain.Contracts.Exceptions.ShippingBox;
using CYLATRO.WMS.Domain.Model.ShippingBox;

namespace CYLATRO.WMS.Domain.ShippingBox.Handlers;

/// <summary>
/// Command handler for assigning a shipping box to a warehouse bin location.
/// </summary>
public sealed class AssignShippingBoxToLocationCommandHandler
    : ICommandHandler<AssignShippingBoxToLocationCommand>
{
    private readonly IShippingBoxRepository _repository;
    private readonly ILogger<AssignShippingBoxToLocationCommandHandler> _logger;

    /// <summary>
    /// Initializes a new instance of the <see cref="AssignShippingBoxToLocationCommandHandler"/> class.
    /// </summary>
    /// <param name="repository">The shipping box repository.</param>
    /// <param name="logger">The logger.</param>
    public AssignShippingBoxToLocationCommandHandler(
        IShippingBoxRepository repository,
        ILogger<AssignShippingBoxToLocationCommandHandler> logger)
    {
        _repository = repository;
        _logger = logger;
    }

    /// <inheritdoc/>
    public async Task HandleAsync(
        AssignShippingBoxToLocationCommand command,
        CancellationToken cancellationToken = default)
    {
        _logger.LogInformation(
            "Assigning shipping box {ShippingBoxId} to bin location {BinLocationId}",
            command.ShippingBoxId.kLhm,
            command.BinLocationId.kWarenLagerPlatz);

        var getResult = await _repository
            .GetByIdAsync(command.ShippingBoxId, cancellationToken)
            .ConfigureAwait(false);

        // Any unsuccessful lookup result is reported as SHIPPING_BOX_NOT_FOUND, whatever caused
        // it, so the repository's own error is not passed on.
        if (!getResult.IsSuccess)
        {
            throw new ShippingBoxException("SHIPPING_BOX_NOT_FOUND");
        }

        // The null-forgiving operator relies on a successful result always carrying a value.
        var existingDto = getResult.Value!;

        // The aggregate is rebuilt with the currently stored bin location, so AssignToLocation
        // sees the box's present location rather than an empty one.
        var aggregate = ShippingBoxAggregate.Reconstitute(
            id: existingDto.Id.kLhm,
            warehouseId: existingDto.WarehouseId.kWarenlager,
            displayId: existingDto.DisplayId,
            typeId: existingDto.TypeId,
            binLocationId: existingDto.BinLocationId.kWarenLagerPlatz,
            attributes: existingDto.Attributes);

        var assignResult = aggregate.AssignToLocation(command.BinLocationId.kWarenLagerPlatz);

        if (!assignResult.IsSuccess)
        {
            // The aggregate's error code is rethrown unchanged, so callers see the domain's own
            // code rather than one chosen by this handler.
            throw new ShippingBoxException(assignResult.ErrorCode!);
        }

        // Id and WarehouseId come from the stored DTO, the new BinLocationId comes from the
        // command, and DisplayId, TypeId and Attributes come from the aggregate. Whatever values
        // the aggregate holds after AssignToLocation are the ones persisted.
        var updatedDto = new ShippingBoxDto
        {
            Id = existingDto.Id,
            WarehouseId = existingDto.WarehouseId,
            DisplayId = aggregate.DisplayId,
            TypeId = aggregate.TypeId,
            BinLocationId = command.BinLocationId,
            Attributes = aggregate.Attributes
        };

        await _repository.SaveAsync(updatedDto, cancellationToken).ConfigureAwait(false);

        _logger.LogInformation(
            "Assigned shipping box {ShippingBoxId} to bin location {BinLocationId}",
            command.ShippingBoxId.kLhm,
            command.BinLocationId.kWarenLagerPlatz);
    }
}
