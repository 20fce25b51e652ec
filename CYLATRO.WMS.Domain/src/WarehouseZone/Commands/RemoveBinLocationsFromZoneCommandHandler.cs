/*
 * Handles the command that detaches bin locations from a zone by passing the zone id and the bin
 * location id collection straight to the command repository.
 */
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.Framework.CQRS.Commands.Abstractions;
using CYLATRO.WMS.Domain.Contracts.WarehouseZone;
using CYLATRO.WMS.Domain.Contracts.WarehouseZone.Commands;

namespace CYLATRO.WMS.Domain.WarehouseZone.Commands;

internal sealed class RemoveBinLocationsFromZoneCommandHandler
    : ICommandHandler<RemoveBinLocationsFromZoneCommand>
{
    private readonly IWarehouseZoneCommandRepository _repository;

    public RemoveBinLocationsFromZoneCommandHandler(IWarehouseZoneCommandRepository repository)
    {
        _repository = repository;
    }

    /// <summary>
    /// No validation or existence check happens here, so empty or unknown ids are left entirely to
    /// RemoveBinLocationsAsync.
    /// </summary>
    public async Task HandleAsync(RemoveBinLocationsFromZoneCommand command, CancellationToken cancellationToken = default)
    {
        await _repository
            .RemoveBinLocationsAsync(command.ZoneId, command.BinLocationIds, cancellationToken)
            .ConfigureAwait(false);
    }
}
