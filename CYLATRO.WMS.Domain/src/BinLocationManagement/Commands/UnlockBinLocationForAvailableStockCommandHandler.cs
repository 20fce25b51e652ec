/*
 * Applies UnlockForAvailableStock to a stored bin location and persists the outcome. The steps run
 * in order: rebuild the aggregate from the command context's list item, call
 * UnlockForAvailableStock, map to BinLocationDto, SaveAsync, then clear domain events. A failed
 * rebuild throws BinLocationException without logging a warning. A refused unlock is logged with
 * its ErrorMessage and then thrown with its ErrorCode, so nothing is saved in either case.
 */
using CYLATRO.Framework.CQRS.Commands.Abstractions;
using CYLATRO.Shared.Patterns.Maybe;
using CYLATRO.WMS.Domain.BinLocationManagement.Commands.Contexts;
using CYLATRO.WMS.Domain.Contracts.BinLocationManagement;
using CYLATRO.WMS.Domain.Contracts.BinLocationManagement.Commands;
using CYLATRO.WMS.Domain.Contracts.Exceptions.BinLocationManagement;
using CYLATRO.WMS.Domain.Model.BinLocationManagement;
using MapsterMapper;
using Microsoft.Extensions.Logging;

namespace CYLATRO.WMS.Domain.BinLocationManagement.Commands;

/// <summary>
/// Handles the <see cref="UnlockBinLocationForAvailableStockCommand"/>.
/// </summary>
internal sealed class UnlockBinLocationForAvailableStockCommandHandler : ICommandHandler<UnlockBinLocationForAvailableStockCommand>
{
   private readonly IBinLocationRepository _repository;
   private readonly IMapper _mapper;
   private readonly ILogger<UnlockBinLocationForAvailableStockCommandHandler> _logger;
   private readonly UnlockBinLocationForAvailableStockContext _context;

   /// <summary>
   /// Initializes a new instance of the <see cref="UnlockBinLocationForAvailableStockCommandHandler"/> class.
   /// </summary>
   /// <param name="repository">The repository for bin location write operations.</param>
   /// <param name="mapper">The mapper.</param>
   /// <param name="logger">The logger.</param>
   /// <param name="context">The command context.</param>
   public UnlockBinLocationForAvailableStockCommandHandler(
      IBinLocationRepository repository,
      IMapper mapper,
      ILogger<UnlockBinLocationForAvailableStockCommandHandler> logger,
      ICommandContext<UnlockBinLocationForAvailableStockCommand> context)
   {
      _repository = repository;
      _mapper = mapper;
      _logger = logger;
      // Only an UnlockBinLocationForAvailableStockContext is accepted. Any other injected context
      // makes this cast throw InvalidCastException.
      _context = (UnlockBinLocationForAvailableStockContext)context;
   }

   /// <inheritdoc />
   public async Task HandleAsync(
      UnlockBinLocationForAvailableStockCommand command,
      CancellationToken cancellationToken = default)
   {
      _logger.LogInformation("Unlocking bin location {BinLocationId} for available stock", command.BinLocationId?.GetIdentifier());

      // No null check is made, so the context must hold the bin location before HandleAsync runs.
      var binLocationListItem = _context.BinLocation!;

      // The stored LockedForAvailableStock value goes in through WithStockLock, so the unlock
      // works against the current flag. A Sort of 12 becomes May<int>(12), a null Sort becomes
      // NoValue, and each stock flag becomes 1 unless it is false.
      var reconstituteResult = BinLocationAggregate.Reconstitute()
         .WithId(binLocationListItem.BinLocationId.GetIdentifier())
         .WithWarehouseId(binLocationListItem.WarehouseId.GetIdentifier())
         .WithName(binLocationListItem.Name)
         .WithStatus(binLocationListItem.Status)
         .WithType(binLocationListItem.Type)
         .WithSort(binLocationListItem.Sort.HasValue ? new May<int>(binLocationListItem.Sort.Value) : May<int>.NoValue)
         .WithStockLock(binLocationListItem.LockedForAvailableStock)
         .WithStock(binLocationListItem.HasAvailableStock != false ? 1 : 0, binLocationListItem.HasReservedStock != false ? 1 : 0, binLocationListItem.IsInventoryManaged)
         .Build();

      if (!reconstituteResult.IsSuccess)
      {
         throw new BinLocationException(reconstituteResult.ErrorCode);
      }

      var binLocation = reconstituteResult.Value;

      // The aggregate's result decides the outcome. The handler applies no rule of its own.
      var unlockResult = binLocation.UnlockForAvailableStock();

      if (!unlockResult.IsSuccess)
      {
         _logger.LogWarning("Unlock for available stock failed for bin location {BinLocationId}: {Reason}", command.BinLocationId?.GetIdentifier(), unlockResult.ErrorMessage);

         throw new BinLocationException(unlockResult.ErrorCode);
      }

      // Mapped after the unlock, so the DTO, including LockedForAvailableStock, reflects the
      // aggregate as UnlockForAvailableStock left it.
      var dto = _mapper.Map<BinLocationDto>(binLocation);

      await _repository.SaveAsync(dto, cancellationToken)
         .ConfigureAwait(false);

      // Runs only after SaveAsync has completed without throwing.
      binLocation.ClearDomainEvents();

      _logger.LogInformation("Successfully unlocked bin location {BinLocationId} for available stock", command.BinLocationId?.GetIdentifier());
   }
}
