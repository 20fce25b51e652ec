/*
 * Changes a zone's code, description and zone type. The current zone is read from a command
 * context that must already hold it when HandleAsync runs. The handler checks the new code for
 * duplicates within the zone's stored warehouse, rebuilds the aggregate from the stored values
 * with Reconstitute, applies UpdateMetadata, then maps the aggregate to a DTO and saves it.
 */
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.Framework.CQRS.Commands.Abstractions;
using CYLATRO.WMS.Domain.Contracts.Exceptions.WarehouseZone;
using CYLATRO.WMS.Domain.Contracts.WarehouseZone;
using CYLATRO.WMS.Domain.Contracts.WarehouseZone.Commands;
using CYLATRO.WMS.Domain.Contracts.WarehouseZone.Models;
using CYLATRO.WMS.Domain.Model.WarehouseZone;
using CYLATRO.WMS.Domain.WarehouseZone.Commands.Contexts;
using MapsterMapper;

namespace CYLATRO.WMS.Domain.WarehouseZone.Commands;

internal sealed class UpdateWarehouseZoneMetadataCommandHandler
    : ICommandHandler<UpdateWarehouseZoneMetadataCommand>
{
    private readonly IWarehouseZoneCommandRepository _repository;
    private readonly IMapper _mapper;
    private readonly UpdateWarehouseZoneMetadataContext _context;

    public UpdateWarehouseZoneMetadataCommandHandler(
        IWarehouseZoneCommandRepository repository,
        IMapper mapper,
        ICommandContext<UpdateWarehouseZoneMetadataCommand> context)
    {
        _repository = repository;
        _mapper = mapper;
        // The cast throws InvalidCastException if the injected context is any other
        // ICommandContext implementation, so this concrete context type must be the one
        // registered.
        _context = (UpdateWarehouseZoneMetadataContext)context;
    }

    public async Task HandleAsync(
        UpdateWarehouseZoneMetadataCommand command, CancellationToken cancellationToken = default)
    {
        // Zone is not checked for null here; an empty context fails on the first member access
        // below.
        var zone = _context.Zone;

        // The warehouse comes from the stored zone, not from the command, so the code is checked
        // within the zone's current warehouse; the zone's own id is passed along, where the create
        // handler passes null.
        if (await _repository.CodeExistsAsync(zone.WarehouseId, command.Code, command.ZoneId, cancellationToken)
               .ConfigureAwait(false))
        {
            throw new WarehouseZoneException("WAREHOUSE_ZONE_CODE_DUPLICATE");
        }

        // The aggregate is rebuilt from the stored values, not the command's, so UpdateMetadata
        // applies the new values on top of the current state.
        var buildResult = WarehouseZoneAggregate.Reconstitute()
            .WithId(zone.ZoneId)
            .WithWarehouseId(zone.WarehouseId)
            .WithCode(zone.Code)
            .WithDescription(zone.Description)
            .WithZoneType(zone.ZoneType)
            .Build();

        if (!buildResult.IsSuccess)
        {
            throw new WarehouseZoneException(buildResult.ErrorCode);
        }

        var aggregate = buildResult.Value;
        // UpdateMetadata returns a result instead of throwing; on failure the exception below
        // stops the handler before SaveAsync.
        var result = aggregate.UpdateMetadata(command.Code, command.Description, command.ZoneType);

        if (!result.IsSuccess)
        {
            throw new WarehouseZoneException(result.ErrorCode);
        }

        // Mapping runs after UpdateMetadata, so the saved DTO reflects the aggregate as that call
        // left it.
        var dto = _mapper.Map<WarehouseZoneDto>(aggregate);
        await _repository.SaveAsync(dto, cancellationToken).ConfigureAwait(false);
    }
}
