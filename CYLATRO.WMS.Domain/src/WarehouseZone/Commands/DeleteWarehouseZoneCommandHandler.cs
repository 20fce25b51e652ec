/*
 * Handles zone deletion by passing only the zone id from the command to the command repository's
 * DeleteAsync.
 */
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.Framework.CQRS.Commands.Abstractions;
using CYLATRO.WMS.Domain.Contracts.WarehouseZone;
using CYLATRO.WMS.Domain.Contracts.WarehouseZone.Commands;

namespace CYLATRO.WMS.Domain.WarehouseZone.Commands;

internal sealed class DeleteWarehouseZoneCommandHandler
    : ICommandHandler<DeleteWarehouseZoneCommand>
{
    private readonly IWarehouseZoneCommandRepository _repository;

    public DeleteWarehouseZoneCommandHandler(IWarehouseZoneCommandRepository repository)
    {
        _repository = repository;
    }

    public async Task HandleAsync(DeleteWarehouseZoneCommand command, CancellationToken cancellationToken = default)
    {
        // This handler does no existence check of its own, so the outcome for an unknown id is
        // whatever DeleteAsync does.
        await _repository.DeleteAsync(command.ZoneId, cancellationToken).ConfigureAwait(false);
    }
}
