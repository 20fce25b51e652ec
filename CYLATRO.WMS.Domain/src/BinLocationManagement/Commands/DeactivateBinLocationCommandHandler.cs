/*
 * Deactivates a stored bin location by the same path as activation: rebuild the aggregate from the
 * context's list item, call Deactivate, map the aggregate to BinLocationDto, save it, then clear
 * domain events. A failed rebuild throws BinLocationException at once without a warning log. A
 * refused deactivation is logged with its reason and then thrown. In both cases nothing is saved.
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
/// Handles the <see cref="DeactivateBinLocationCommand"/>.
/// </summary>
internal sealed class DeactivateBinLocationCommandHandler : ICommandHandler<DeactivateBinLocationCommand>
{
   private readonly IBinLocationRepository _repository;
   private readonly IMapper _mapper;
   private readonly ILogger<DeactivateBinLocationCommandHandler> _logger;
   private readonly DeactivateBinLocationContext _context;

   /// <summary>
   /// Initializes a new instance of the <see cref="DeactivateBinLocationCommandHandler"/> class.
   /// </summary>
   /// <param name="repository">The repository for bin location write operations.</param>
   /// <param name="mapper">The mapper.</param>
   /// <param name="logger">The logger.</param>
   /// <param name="context">The command context.</param>
   public DeactivateBinLocationCommandHandler(
      IBinLocationRepository repository,
      IMapper mapper,
      ILogger<DeactivateBinLocationCommandHandler> logger,
      ICommandContext<DeactivateBinLocationCommand> context)
   {
      _repository = repository;
      _mapper = mapper;
      _logger = logger;
      // Construction fails with InvalidCastException unless the injected context is a
      // DeactivateBinLocationContext.
      _context = (DeactivateBinLocationContext)context;
   }

   /// <inheritdoc />
   public async Task HandleAsync(
      DeactivateBinLocationCommand command,
      CancellationToken cancellationToken = default)
   {
      _logger.LogInformation("Deactivating bin location {BinLocationId}", command.BinLocationId?.GetIdentifier());

      // The null-forgiving operator performs no check, so the context must carry the bin location
      // before HandleAsync is called.
      var binLocationListItem = _context.BinLocation!;

      // Every stored field is replayed into the builder. The stock flags map to 1 unless they are
      // false, so both flags true give WithStock(1, 1, IsInventoryManaged), and a null Sort gives
      // May<int>.NoValue.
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

      // The aggregate decides from the state just rebuilt whether deactivation is allowed, and
      // reports the outcome through the returned result.
      var deactivateResult = binLocation.Deactivate();

      if (!deactivateResult.IsSuccess)
      {
         _logger.LogWarning("Deactivation failed for bin location {BinLocationId}: {Reason}", command.BinLocationId?.GetIdentifier(), deactivateResult.ErrorMessage);

         throw new BinLocationException(deactivateResult.ErrorCode);
      }

      // Mapping happens after Deactivate, so the DTO reflects the aggregate as that call left it.
      var dto = _mapper.Map<BinLocationDto>(binLocation);

      await _repository.SaveAsync(dto, cancellationToken)
         .ConfigureAwait(false);

      binLocation.ClearDomainEvents();

      _logger.LogInformation("Successfully deactivated bin location {BinLocationId}", command.BinLocationId?.GetIdentifier());
   }
}
