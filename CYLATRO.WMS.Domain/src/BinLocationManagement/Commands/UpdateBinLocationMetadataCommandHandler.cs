/*
 * Rebuilds a bin location aggregate from the snapshot held in the command context, applies the
 * command's name, type and sort through the aggregate's metadata update, then maps it to a DTO and
 * saves it through the repository. The context must already hold that snapshot when HandleAsync
 * runs, because its fields are read without a null check. A failed rebuild or a rejected update
 * throws BinLocationException with the result's error code, and nothing is saved.
 */
using CYLATRO.Framework.CQRS.Commands.Abstractions;
using CYLATRO.WMS.Domain.BinLocationManagement.Commands.Contexts;
using CYLATRO.WMS.Domain.Contracts.BinLocationManagement;
using CYLATRO.WMS.Domain.Contracts.BinLocationManagement.Commands;
using CYLATRO.WMS.Domain.Contracts.Exceptions.BinLocationManagement;
using CYLATRO.WMS.Domain.Model.BinLocationManagement;
using MapsterMapper;
using Microsoft.Extensions.Logging;
using CYLATRO.Shared.Patterns.Maybe;

namespace CYLATRO.WMS.Domain.BinLocationManagement.Commands;

internal sealed class UpdateBinLocationMetadataCommandHandler : ICommandHandler<UpdateBinLocationMetadataCommand>
{
    private readonly IBinLocationRepository _repository;
    private readonly IMapper _mapper;
    private readonly ILogger<UpdateBinLocationMetadataCommandHandler> _logger;
    private readonly UpdateBinLocationMetadataContext _context;

    public UpdateBinLocationMetadataCommandHandler(
        IBinLocationRepository repository,
        IMapper mapper,
        ILogger<UpdateBinLocationMetadataCommandHandler> logger,
        ICommandContext<UpdateBinLocationMetadataCommand> context)
    {
        _repository = repository;
        _mapper = mapper;
        _logger = logger;
        // The cast ties the handler to the concrete context type, so any other ICommandContext
        // implementation throws InvalidCastException here.
        _context = (UpdateBinLocationMetadataContext)context;
    }

    public async Task HandleAsync(
        UpdateBinLocationMetadataCommand command,
        CancellationToken cancellationToken = default)
    {
        _logger.LogInformation("Updating metadata for bin location {BinLocationId}", command.BinLocationId?.GetIdentifier());

        var enrichedBinLocation = _context.BinLocation;

        var buildResult = BinLocationAggregate.Reconstitute()
            .WithId((int)enrichedBinLocation.BinLocationId.GetIdentifier())
            .WithWarehouseId((int)enrichedBinLocation.WarehouseId.GetIdentifier())
            .WithName(enrichedBinLocation.Name)
            .WithStatus(enrichedBinLocation.Status)
            .WithType(enrichedBinLocation.Type)
            .WithSort(enrichedBinLocation.Sort.HasValue ? new May<int>(enrichedBinLocation.Sort.Value) : May<int>.NoValue)
            .WithStockLock(enrichedBinLocation.LockedForAvailableStock)
            .WithStock(
                enrichedBinLocation.HasAvailableStock != false ? 1 : 0,
                enrichedBinLocation.HasReservedStock != false ? 1 : 0,
                enrichedBinLocation.IsInventoryManaged)
            .Build();

        if (!buildResult.IsSuccess)
        {
            throw new BinLocationException(buildResult.ErrorCode!, null);
        }

        var binLocation = buildResult.Value!;

        // A null Sort on the command becomes NoValue rather than a number.
        var sortMaybe = command.Sort.HasValue ? new May<int>(command.Sort.Value) : May<int>.NoValue;

        // Type is read through Value, so a command with a null Type throws
        // InvalidOperationException before any update is attempted.
        var updateResult = binLocation.UpdateMetadata(command.Name, command.Type!.Value, sortMaybe);
        if (!updateResult.IsSuccess)
        {
            _logger.LogWarning("Update metadata failed for bin location {BinLocationId}: {Reason}", command.BinLocationId?.GetIdentifier(), updateResult.ErrorMessage);
            throw new BinLocationException(updateResult.ErrorCode!, null);
        }

        // Mapping comes after the update so the saved DTO carries the new name, type and sort.
        var dto = _mapper.Map<BinLocationDto>(binLocation);
        await _repository.SaveAsync(dto, cancellationToken).ConfigureAwait(false);

        // Events are cleared only once SaveAsync returns, so if saving throws they stay on the
        // aggregate.
        binLocation.ClearDomainEvents();

        _logger.LogInformation("Successfully updated metadata for bin location {BinLocationId}", command.BinLocationId?.GetIdentifier());
    }
}
