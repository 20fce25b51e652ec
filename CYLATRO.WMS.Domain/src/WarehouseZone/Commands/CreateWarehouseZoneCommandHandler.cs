/*
 * Creates a warehouse zone and returns the key the repository assigns to it. The handler first
 * checks that the target warehouse exists and that the code is unused there, then builds a new
 * aggregate through its fluent builder, maps it to a DTO with the registered Mapster config, and
 * stores the DTO. Both checks run before the build, so a missing warehouse or a duplicate code
 * fails with its error code before any aggregate is made.
 */
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.Data.Contracts.Keys;
using CYLATRO.Framework.CQRS.Commands.Abstractions;
using CYLATRO.WMS.Domain.Contracts.Exceptions.WarehouseZone;
using CYLATRO.WMS.Domain.Contracts.WarehouseZone;
using CYLATRO.WMS.Domain.Contracts.WarehouseZone.Commands;
using CYLATRO.WMS.Domain.Contracts.WarehouseZone.Models;
using CYLATRO.WMS.Domain.Model.WarehouseZone;
using MapsterMapper;

namespace CYLATRO.WMS.Domain.WarehouseZone.Commands;

public sealed class CreateWarehouseZoneCommandHandler
    : ICommandHandler<CreateWarehouseZoneCommand, WarenLagerBereichKey>
{
    private readonly IWarehouseZoneCommandRepository _repository;
    private readonly IMapper _mapper;

    public CreateWarehouseZoneCommandHandler(IWarehouseZoneCommandRepository repository, IMapper mapper)
    {
        _repository = repository;
        _mapper = mapper;
    }

    public async Task<WarenLagerBereichKey> HandleAsync(
        CreateWarehouseZoneCommand command, CancellationToken cancellationToken = default)
    {
        if (!await _repository.WarehouseExistsAsync(command.WarehouseId, cancellationToken))
        {
            throw new WarehouseZoneException("WAREHOUSE_ZONE_WAREHOUSE_NOT_FOUND");
        }

        // The third argument is null here, while the update handler passes its own zone id in the
        // same place.
        if (await _repository.CodeExistsAsync(command.WarehouseId, command.Code, null, cancellationToken))
        {
            throw new WarehouseZoneException("WAREHOUSE_ZONE_CODE_DUPLICATE");
        }

        // Build reports failure through a result object instead of throwing; the check below turns
        // its error code into a WarehouseZoneException.
        var buildResult = WarehouseZoneAggregate.Create()
            .WithWarehouseId(command.WarehouseId)
            .WithCode(command.Code)
            .WithZoneType(command.ZoneType)
            .WithDescription(CYLATRO.Shared.Patterns.Maybe.May.Else(command.Description, string.Empty))
            .Build();

        if (!buildResult.IsSuccess)
        {
            throw new WarehouseZoneException(buildResult.ErrorCode);
        }

        var aggregate = buildResult.Value;
        var dto = _mapper.Map<WarehouseZoneDto>(aggregate);

        // The returned key comes from the repository's AddAsync, not from the aggregate or the
        // DTO.
        return await _repository.AddAsync(dto, cancellationToken).ConfigureAwait(false);
    }
}
