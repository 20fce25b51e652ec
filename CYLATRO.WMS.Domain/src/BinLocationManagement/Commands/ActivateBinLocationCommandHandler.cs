/*
 * Activates a stored bin location: the aggregate is rebuilt from the list item held in the command
 * context, asked to activate itself, mapped to BinLocationDto and saved. Each step runs only if
 * the previous one succeeded. A failed build or a refused activation throws BinLocationException
 * with that step's error code, so nothing is written.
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
/// Handles the <see cref="ActivateBinLocationCommand"/>.
/// </summary>
internal sealed class ActivateBinLocationCommandHandler : ICommandHandler<ActivateBinLocationCommand>
{
   private readonly IBinLocationRepository _repository;
   private readonly IMapper _mapper;
   private readonly ILogger<ActivateBinLocationCommandHandler> _logger;
   private readonly ActivateBinLocationContext _context;

   /// <summary>
   /// Initializes a new instance of the <see cref="ActivateBinLocationCommandHandler"/> class.
   /// </summary>
   /// <param name="repository">The repository for bin location write operations.</param>
   /// <param name="mapper">The mapper.</param>
   /// <param name="logger">The logger.</param>
   /// <param name="context">The command context.</param>
   public ActivateBinLocationCommandHandler(
      IBinLocationRepository repository,
      IMapper mapper,
      ILogger<ActivateBinLocationCommandHandler> logger,
      ICommandContext<ActivateBinLocationCommand> context)
   {
      _repository = repository;
      _mapper = mapper;
      _logger = logger;
      // A direct cast, so an injected context of any other type makes construction fail with
      // InvalidCastException.
      _context = (ActivateBinLocationContext)context;
   }

   /// <inheritdoc />
   public async Task HandleAsync(
      ActivateBinLocationCommand command,
      CancellationToken cancellationToken = default)
   {
      _logger.LogInformation("Activating bin location {BinLocationId}", command.BinLocationId?.GetIdentifier());

      // The context must already hold the bin location. The null-forgiving operator adds no check,
      // so a null item fails on the first member access below.
      var binLocationListItem = _context.BinLocation!;

      // Stock flags are passed as integers: anything other than false gives 1 and false gives 0,
      // so HasAvailableStock false with HasReservedStock true yields WithStock(0, 1, ...). A Sort
      // of 7 becomes May<int>(7) and a null Sort becomes NoValue.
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

      // The aggregate decides from the state just rebuilt whether activation is allowed, and it
      // reports a refusal through its result rather than an exception.
      var activateResult = binLocation.Activate();

      if (!activateResult.IsSuccess)
      {
         _logger.LogWarning("Activation failed for bin location {BinLocationId}: {Reason}", command.BinLocationId?.GetIdentifier(), activateResult.ErrorMessage);

         throw new BinLocationException(activateResult.ErrorCode);
      }

      var dto = _mapper.Map<BinLocationDto>(binLocation);

      await _repository.SaveAsync(dto, cancellationToken)
         .ConfigureAwait(false);

      // Reached only after SaveAsync completes, so events are cleared only once the state has been
      // persisted.
      binLocation.ClearDomainEvents();

      _logger.LogInformation("Successfully activated bin location {BinLocationId}", command.BinLocationId?.GetIdentifier());
   }
}
