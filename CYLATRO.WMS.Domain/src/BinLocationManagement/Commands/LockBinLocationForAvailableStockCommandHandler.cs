/*
 * Applies LockForAvailableStock to a stored bin location and persists the outcome. The aggregate
 * is rebuilt from the list item in the command context, including its current
 * LockedForAvailableStock value, and then the lock is requested. On success the aggregate is
 * mapped to BinLocationDto, saved, and its domain events cleared. A failed rebuild or a refused
 * lock throws BinLocationException and leaves the stored record as it was.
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
/// Handles the <see cref="LockBinLocationForAvailableStockCommand"/>.
/// </summary>
internal sealed class LockBinLocationForAvailableStockCommandHandler : ICommandHandler<LockBinLocationForAvailableStockCommand>
{
   private readonly IBinLocationRepository _repository;
   private readonly IMapper _mapper;
   private readonly ILogger<LockBinLocationForAvailableStockCommandHandler> _logger;
   private readonly LockBinLocationForAvailableStockContext _context;

   /// <summary>
   /// Initializes a new instance of the <see cref="LockBinLocationForAvailableStockCommandHandler"/> class.
   /// </summary>
   /// <param name="repository">The repository for bin location write operations.</param>
   /// <param name="mapper">The mapper.</param>
   /// <param name="logger">The logger.</param>
   /// <param name="context">The command context.</param>
   public LockBinLocationForAvailableStockCommandHandler(
      IBinLocationRepository repository,
      IMapper mapper,
      ILogger<LockBinLocationForAvailableStockCommandHandler> logger,
      ICommandContext<LockBinLocationForAvailableStockCommand> context)
   {
      _repository = repository;
      _mapper = mapper;
      _logger = logger;
      // Construction throws InvalidCastException when the injected context is not a
      // LockBinLocationForAvailableStockContext.
      _context = (LockBinLocationForAvailableStockContext)context;
   }

   /// <inheritdoc />
   public async Task HandleAsync(
      LockBinLocationForAvailableStockCommand command,
      CancellationToken cancellationToken = default)
   {
      _logger.LogInformation("Locking bin location {BinLocationId} for available stock", command.BinLocationId?.GetIdentifier());

      // Read without a null check, so the context has to be populated before HandleAsync runs.
      var binLocationListItem = _context.BinLocation!;

      // WithStockLock receives the stored LockedForAvailableStock value, so LockForAvailableStock
      // works from the current flag. HasAvailableStock and HasReservedStock become 1 unless false,
      // so false and false give WithStock(0, 0, ...).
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

      // Failure is reported as a result value, and the handler turns it into a logged warning and
      // an exception.
      var lockResult = binLocation.LockForAvailableStock();

      if (!lockResult.IsSuccess)
      {
         _logger.LogWarning("Lock for available stock failed for bin location {BinLocationId}: {Reason}", command.BinLocationId?.GetIdentifier(), lockResult.ErrorMessage);

         throw new BinLocationException(lockResult.ErrorCode);
      }

      // The mapper copies LockedForAvailableStock into the DTO, so SaveAsync stores the flag as
      // LockForAvailableStock left it.
      var dto = _mapper.Map<BinLocationDto>(binLocation);

      await _repository.SaveAsync(dto, cancellationToken)
         .ConfigureAwait(false);

      // Clearing follows the save, so it is skipped when SaveAsync throws.
      binLocation.ClearDomainEvents();

      _logger.LogInformation("Successfully locked bin location {BinLocationId} for available stock", command.BinLocationId?.GetIdentifier());
   }
}
