/*
 * Deletes a bin location after the aggregate, rebuilt from the list item in the command context,
 * confirms through ValidateForDeletion that deletion is allowed. Unlike the other handlers it maps
 * nothing and saves nothing. Once validation passes it calls DeleteAsync with the command's own
 * BinLocationId. Any failed step throws BinLocationException before that call.
 */
using CYLATRO.Framework.CQRS.Commands.Abstractions;
using CYLATRO.Shared.Patterns.Maybe;
using CYLATRO.WMS.Domain.BinLocationManagement.Commands.Contexts;
using CYLATRO.WMS.Domain.Contracts.BinLocationManagement;
using CYLATRO.WMS.Domain.Contracts.BinLocationManagement.Commands;
using CYLATRO.WMS.Domain.Contracts.Exceptions.BinLocationManagement;
using CYLATRO.WMS.Domain.Model.BinLocationManagement;
using Microsoft.Extensions.Logging;

namespace CYLATRO.WMS.Domain.BinLocationManagement.Commands;

/// <summary>
/// Handles the <see cref="DeleteBinLocationCommand"/>.
/// </summary>
internal sealed class DeleteBinLocationCommandHandler : ICommandHandler<DeleteBinLocationCommand>
{
   private readonly IBinLocationRepository _repository;
   private readonly ILogger<DeleteBinLocationCommandHandler> _logger;
   private readonly DeleteBinLocationContext _context;

   /// <summary>
   /// Initializes a new instance of the <see cref="DeleteBinLocationCommandHandler"/> class.
   /// </summary>
   /// <param name="repository">The repository for bin location write operations.</param>
   /// <param name="logger">The logger.</param>
   /// <param name="context">The command context.</param>
   public DeleteBinLocationCommandHandler(
      IBinLocationRepository repository,
      ILogger<DeleteBinLocationCommandHandler> logger,
      ICommandContext<DeleteBinLocationCommand> context)
   {
      _repository = repository;
      _logger = logger;
      // The context must be a DeleteBinLocationContext, or construction throws
      // InvalidCastException.
      _context = (DeleteBinLocationContext)context;
   }

   /// <inheritdoc />
   public async Task HandleAsync(
      DeleteBinLocationCommand command,
      CancellationToken cancellationToken = default)
   {
      _logger.LogInformation("Deleting bin location {BinLocationId}", command.BinLocationId?.GetIdentifier());

      // Must be non-null when HandleAsync runs. The operator only suppresses the compiler warning.
      var binLocationListItem = _context.BinLocation!;

      // The aggregate is rebuilt only to run the deletion rules against the stored state. As
      // elsewhere, a stock flag other than false passes 1 to WithStock and false passes 0, so no
      // stock on either side gives WithStock(0, 0, ...).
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

      // Validation writes nothing back. Only its result decides whether DeleteAsync is reached.
      var validateResult = binLocation.ValidateForDeletion();

      if (!validateResult.IsSuccess)
      {
         _logger.LogWarning("Delete validation failed for bin location {BinLocationId}: {Reason}", command.BinLocationId?.GetIdentifier(), validateResult.ErrorMessage);

         throw new BinLocationException(validateResult.ErrorCode);
      }

      // The ID comes from the command, not from the context item used for validation, and it is
      // required to be non-null here. Domain events are not cleared because the local aggregate is
      // simply dropped.
      await _repository.DeleteAsync(command.BinLocationId!, cancellationToken)
         .ConfigureAwait(false);

      _logger.LogInformation("Successfully deleted bin location {BinLocationId}", command.BinLocationId?.GetIdentifier());
   }
}
