/*
 * Takes the package key and target state out of the command and hands them, with the cancellation
 * token, to the package completion service. Unlike the other two update handlers here, it does not
 * pass the command object itself.
 */
using CYLATRO.Framework.CQRS.Commands.Abstractions;
using CYLATRO.WMS.Domain.Contracts.Shipment.PackageCompletion;
using CYLATRO.WMS.Domain.Contracts.Shipment.PackageCompletion.Commands;

namespace CYLATRO.WMS.Domain.Shipment.PackageCompletion.CommandHandlers;

public class UpdatePackageStateCommandHandler : ICommandHandler<UpdatePackageStateCommand>
{
    private readonly IPackageCompletionService _completionService;

    public UpdatePackageStateCommandHandler(IPackageCompletionService completionService)
    {
        _completionService = completionService;
    }

    public async global::System.Threading.Tasks.Task HandleAsync(UpdatePackageStateCommand command, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
    {
        await _completionService.UpdatePackageStateAsync(command.PackageKey, command.State, cancellationToken).ConfigureAwait(false);
    }
}
