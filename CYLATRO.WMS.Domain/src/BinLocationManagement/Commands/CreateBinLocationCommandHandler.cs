/*
 * Creates a new bin location. The command's warehouse, name, type and optional sort go through the
 * aggregate's Create builder, and the built aggregate is mapped to BinLocationDto. The repository
 * then inserts it and returns the new ID, which HandleAsync passes back. A build failure is logged
 * and thrown as BinLocationException before anything is stored.
 */
using CYLATRO.Framework.CQRS.Commands.Abstractions;
using CYLATRO.Shared.Patterns.Maybe;
using CYLATRO.WMS.Domain.Contracts.BinLocationManagement;
using CYLATRO.WMS.Domain.Contracts.BinLocationManagement.Commands;
using CYLATRO.WMS.Domain.Contracts.Exceptions.BinLocationManagement;
using CYLATRO.WMS.Domain.Model.BinLocationManagement;
using MapsterMapper;
using Microsoft.Extensions.Logging;

namespace CYLATRO.WMS.Domain.BinLocationManagement.Commands;

/// <summary>
/// Handles the <see cref="CreateBinLocationCommand"/>.
/// </summary>
internal sealed class CreateBinLocationCommandHandler : ICommandHandler<CreateBinLocationCommand, int>
{
   private readonly IBinLocationRepository _repository;
   private readonly IMapper _mapper;
   private readonly ILogger<CreateBinLocationCommandHandler> _logger;

   /// <summary>
   /// Initializes a new instance of the <see cref="CreateBinLocationCommandHandler"/> class.
   /// </summary>
   /// <param name="repository">The repository for bin location write operations.</param>
   /// <param name="mapper">The mapper.</param>
   /// <param name="logger">The logger.</param>
   public CreateBinLocationCommandHandler(IBinLocationRepository repository, IMapper mapper, ILogger<CreateBinLocationCommandHandler> logger)
   {
      _repository = repository;
      _mapper = mapper;
      _logger = logger;
   }

   /// <inheritdoc />
   public async Task<int> HandleAsync(CreateBinLocationCommand command, CancellationToken cancellationToken = default)
   {
      _logger.LogInformation("Creating bin location '{Name}' in warehouse {WarehouseId}", command.Name, command.WarehouseId?.GetIdentifier());

      // A null Sort becomes May<int>.NoValue and, for example, 4 becomes May<int>(4). The mapper
      // turns NoValue back into null in the DTO.
      var sort = command.Sort.HasValue ? new May<int>(command.Sort.Value) : May<int>.NoValue;

      // No ID is set on the builder. The ID is the int returned by CreateAsync.
      var createResult = BinLocationAggregate.Create()
         .WithWarehouseId(command.WarehouseId.GetIdentifier())
         .WithName(command.Name)
         .WithType(command.Type.Value)
         .WithSort(sort)
         .Build();

      if (!createResult.IsSuccess)
      {
         _logger.LogWarning("Create failed for bin location '{Name}': {Reason}", command.Name, createResult.ErrorMessage);

         throw new BinLocationException(createResult.ErrorCode);
      }

      var binLocation = createResult.Value;
      var dto = _mapper.Map<BinLocationDto>(binLocation);

      var binLocationId = await _repository.CreateAsync(dto, cancellationToken)
         .ConfigureAwait(false);

      // Domain events are cleared only after CreateAsync returns, so this line is not reached when
      // the insert throws.
      binLocation.ClearDomainEvents();

      _logger.LogInformation("Successfully created bin location '{Name}' with ID {BinLocationId}", command.Name, binLocationId);

      return binLocationId;
   }
}
