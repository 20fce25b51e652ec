/*
 * Updates a shipping box's display id and attributes. It loads the box, rejects a display id
 * already in use according to the repository, rebuilds the aggregate and applies the change there.
 * It then saves a record built from the stored ids plus the aggregate's values. Each failure
 * throws ShippingBoxException with an error code.
 */
using CYLATRO.Framework.CQRS.Commands.Abstractions;
using CYLATRO.WMS.Domain.Contracts.Exceptions.ShippingBox;
using CYLATRO.WMS.Domain.Contracts.ShippingBox;
using CYLATRO.WMS.Domain.Contracts.ShippingBox.Commands;
using CYLATRO.WMS.Domain.Contracts.ShippingBox.Models;
using CYLATRO.WMS.Domain.Model.ShippingBox;
using Microsoft.Extensions.Logging;

namespace CYLATRO.WMS.Domain.ShippingBox.Handlers;

public sealed class UpdateShippingBoxMetadataCommandHandler : ICommandHandler<UpdateShippingBoxMetadataCommand>
{
    private readonly IShippingBoxRepository _repository;

    private readonly ILogger<UpdateShippingBoxMetadataCommandHandler> _logger;

    public UpdateShippingBoxMetadataCommandHandler(IShippingBoxRepository repository, ILogger<UpdateShippingBoxMetadataCommandHandler> logger)
    {
        this._repository = repository;
        this._logger = logger;
    }

    public async Task HandleAsync(UpdateShippingBoxMetadataCommand command, CancellationToken cancellationToken = default)
    {
        this._logger.LogInformation("Updating shipping box metadata for {ShippingBoxId}", command.ShippingBoxId.kLhm);

        var loadResult = await this._repository.GetByIdAsync(command.ShippingBoxId, cancellationToken).ConfigureAwait(false);
        if (!loadResult.IsSuccess)
        {
            throw new ShippingBoxException("SHIPPING_BOX_NOT_FOUND", null);
        }

        var dto = loadResult.Value;
        // Uniqueness is checked within the stored box's warehouse, with the box's own id passed
        // along, before the aggregate validates the new values.
        if (await this._repository.DisplayIdExistsAsync(dto.WarehouseId, command.DisplayId, command.ShippingBoxId, cancellationToken).ConfigureAwait(false))
        {
            throw new ShippingBoxException("SHIPPING_BOX_DISPLAY_ID_DUPLICATE", null);
        }

        // The aggregate is rebuilt from the unwrapped id values and the stored display id, type
        // and attributes.
        var aggregate = ShippingBoxAggregate.Reconstitute(
            dto.Id.kLhm,
            dto.WarehouseId.kWarenlager,
            dto.DisplayId,
            dto.TypeId,
            dto.BinLocationId.kWarenLagerPlatz,
            dto.Attributes);

        var updateResult = aggregate.UpdateMetadata(command.DisplayId, command.Attributes);
        if (!updateResult.IsSuccess)
        {
            throw new ShippingBoxException(updateResult.ErrorCode, null);
        }

        // Id, WarehouseId and BinLocationId come from the stored record, while DisplayId, TypeId
        // and Attributes come from the aggregate after UpdateMetadata.
        var updatedDto = new ShippingBoxDto
        {
            Id = dto.Id,
            WarehouseId = dto.WarehouseId,
            DisplayId = aggregate.DisplayId,
            TypeId = aggregate.TypeId,
            BinLocationId = dto.BinLocationId,
            Attributes = aggregate.Attributes,
        };

        // Saving happens only after both checks and the update succeed, so any earlier throw
        // leaves nothing saved by this handler.
        await this._repository.SaveAsync(updatedDto, cancellationToken).ConfigureAwait(false);

        this._logger.LogInformation("Updated shipping box metadata for {ShippingBoxId}", command.ShippingBoxId.kLhm);
    }
}
