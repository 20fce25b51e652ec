/*
 * Locks a stored bin location. The aggregate is rebuilt from the list item the command context
 * supplies, and its Lock method applies the domain rules. On success the aggregate is mapped to
 * BinLocationDto and written through SaveAsync, and then its domain events are cleared. Any
 * failure stops the sequence with a BinLocationException holding the failing step's error code.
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
/// Handles the <see cref="LockBinLocationCommand"/>.
/// </summary>
internal sealed class LockBinLocationCommandHandler : ICommandHandler<LockBinLocationCommand>
{
   private readonly IBinLocationRepository _repository;
   private readonly IMapper _mapper;
   private readonly ILogger<LockBinLocationCommandHandler> _logger;
   private readonly LockBinLocationContext _context;

   /// <summary>
   /// Initializes a new instance of the <see cref="LockBinLocationCommandHandler"/> class.
   /// </summary>
   /// <param name="repository">The repository for bin location write operations.</param>
   /// <param name="mapper">The mapper.</param>
   /// <param name="logger">The logger.</param>
   /// <param name="context">The command context.</param>
   public LockBinLocationCommandHandler(
      IBinLocationRepository repository,
      IMapper mapper,
      ILogger<LockBinLocationCommandHandler> logger,
      ICommandContext<LockBinLocationCommand> context)
   {
      _repository = repository;
      _mapper = mapper;
      _logger = logger;
      // Throws InvalidCastException at construction if the injected context is not a
      // LockBinLocationContext.
      _context = (LockBinLocationContext)context;
   }

   /// <inheritdoc />
   public async Task HandleAsync(
      LockBinLocationCommand command,
      CancellationToken cancellationToken = default)
   {
      _logger.LogInformation("Locking bin location {BinLocationId}", command.BinLocationId?.GetIdentifier());

      // Precondition: the context's BinLocation is set before this handler runs. It is not checked
      // here.
      var binLocationListItem = _context.BinLocation!;

      // WithStockLock replays the stored LockedForAvailableStock value unchanged. Stock flags
      // become 1 unless false, so HasAvailableStock true and HasReservedStock false give
      // WithStock(1, 0, ...).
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

      // A refusal comes back as a failed result, with ErrorMessage used for the log and ErrorCode
      // for the exception.
      var lockResult = binLocation.Lock();

      if (!lockResult.IsSuccess)
      {
         _logger.LogWarning("Lock failed for bin location {BinLocationId}: {Reason}", command.BinLocationId?.GetIdentifier(), lockResult.ErrorMessage);

         throw new BinLocationException(lockResult.ErrorCode);
      }

      var dto = _mapper.Map<BinLocationDto>(binLocation);

      // ConfigureAwait(false) lets the continuation run without the captured synchronization
      // context. Events are cleared only after this await completes.
      await _repository.SaveAsync(dto, cancellationToken)
         .ConfigureAwait(false);

      binLocation.ClearDomainEvents();

      _logger.LogInformation("Successfully locked bin location {BinLocationId}", command.BinLocationId?.GetIdentifier());
   }
}
