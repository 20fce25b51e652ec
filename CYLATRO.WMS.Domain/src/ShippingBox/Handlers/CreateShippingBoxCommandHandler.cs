/*
 * Creates a shipping box after two repository checks: the DisplayId must not already exist in the
 * command's warehouse, and the TypeId must exist. Only then does ShippingBoxAggregate.Create apply
 * its own rules. Its values are copied into a ShippingBoxDto that AddAsync stores, and the kLhm of
 * the returned key becomes the handler's result. Each failed check throws a ShippingBoxException
 * with its own code before anything is written.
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
/// Command handler for creating new shipping boxes.
/// </summary>
public sealed class CreateShippingBoxCommandHandler : ICommandHandler<CreateShippingBoxCommand, int>
{
    private readonly IShippingBoxRepository _repository;
    private readonly ILogger<CreateShippingBoxCommandHandler> _logger;

    /// <summary>
    /// Initializes a new instance of the <see cref="CreateShippingBoxCommandHandler"/> class.
    /// </summary>
    /// <param name="repository">The shipping box repository.</param>
    /// <param name="logger">The logger.</param>
    public CreateShippingBoxCommandHandler(
        IShippingBoxRepository repository,
        ILogger<CreateShippingBoxCommandHandler> logger)
    {
        _repository = repository;
        _logger = logger;
    }

    /// <inheritdoc/>
    public async Task<int> HandleAsync(
        CreateShippingBoxCommand command,
        CancellationToken cancellationToken = default)
    {
        _logger.LogInformation(
            "Creating shipping box DisplayId={DisplayId} in warehouse {WarehouseId}",
            command.DisplayId,
            command.WarehouseId.kWarenlager);

        // This check runs first, so a command with both a duplicate DisplayId and an unknown type
        // fails with SHIPPING_BOX_DISPLAY_ID_DUPLICATE, not SHIPPING_BOX_TYPE_NOT_FOUND.
        var displayIdExists = await _repository
            .DisplayIdExistsAsync(command.WarehouseId, command.DisplayId, null, cancellationToken)
            .ConfigureAwait(false);

        if (displayIdExists)
        {
            throw new ShippingBoxException("SHIPPING_BOX_DISPLAY_ID_DUPLICATE");
        }

        var typeExists = await _repository
            .TypeExistsAsync(command.TypeId, cancellationToken)
            .ConfigureAwait(false);

        if (!typeExists)
        {
            throw new ShippingBoxException("SHIPPING_BOX_TYPE_NOT_FOUND");
        }

        // Create receives the raw key fields (kWarenlager, kLHMTyp, kWarenLagerPlatz) rather than
        // the key objects. A failure here means both repository checks passed but the aggregate
        // rejected the data.
        var aggregateResult = ShippingBoxAggregate.Create(
            command.WarehouseId.kWarenlager,
            command.DisplayId,
            command.TypeId.kLHMTyp,
            command.BinLocationId.kWarenLagerPlatz,
            command.Attributes);

        if (!aggregateResult.IsSuccess)
        {
            throw new ShippingBoxException(aggregateResult.ErrorCode!);
        }

        var aggregate = aggregateResult.Value!;

        // No Id is set, because the stored box's key comes back from AddAsync. WarehouseId and
        // BinLocationId are taken from the command, and the other fields from the aggregate.
        var dto = new ShippingBoxDto
        {
            WarehouseId = command.WarehouseId,
            DisplayId = aggregate.DisplayId,
            TypeId = aggregate.TypeId,
            BinLocationId = command.BinLocationId,
            Attributes = aggregate.Attributes
        };

        var key = await _repository.AddAsync(dto, cancellationToken).ConfigureAwait(false);

        _logger.LogInformation(
            "Created shipping box {ShippingBoxId} DisplayId={DisplayId}",
            key.kLhm,
            command.DisplayId);

        // Only the kLhm part of the key is returned, which matches the int result type of the
        // handler interface.
        return key.kLhm;
    }
}
