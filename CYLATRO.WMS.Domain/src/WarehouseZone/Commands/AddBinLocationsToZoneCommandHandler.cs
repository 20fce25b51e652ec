/*
 * Handles the command that attaches bin locations to a zone by passing the zone id and the bin
 * location id collection straight to the command repository, with no validation or lookup of its
 * own in this handler.
 */
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.Framework.CQRS.Commands.Abstractions;
using CYLATRO.WMS.Domain.Contracts.WarehouseZone;
using CYLATRO.WMS.Domain.Contracts.WarehouseZone.Commands;

namespace CYLATRO.WMS.Domain.WarehouseZone.Commands;

internal sealed class AddBinLocationsToZoneCommandHandler
    : ICommandHandler<AddBinLocationsToZoneCommand>
{
    private readonly IWarehouseZoneCommandRepository _repository;

    public AddBinLocationsToZoneCommandHandler(IWarehouseZoneCommandRepository repository)
    {
        _repository = repository;
    }

    /// <summary>
    /// Awaits the repository call, so any exception it throws reaches the command's caller
    /// unchanged.
    /// </summary>
    public async Task HandleAsync(AddBinLocationsToZoneCommand command, CancellationToken cancellationToken = default)
    {
        await _repository
            .AddBinLocationsAsync(command.ZoneId, command.BinLocationIds, cancellationToken)
            .ConfigureAwait(false);
    }
}
