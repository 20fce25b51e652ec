/*
 * Handles the update-package command by passing the whole command and the cancellation token to
 * the package completion service. The service does the work and the handler adds no logic of its
 * own. Exceptions from the service reach the caller unchanged.
 */
using CYLATRO.Framework.CQRS.Commands.Abstractions;
using CYLATRO.WMS.Domain.Contracts.Shipment.PackageCompletion;
using CYLATRO.WMS.Domain.Contracts.Shipment.PackageCompletion.Commands;

namespace CYLATRO.WMS.Domain.Shipment.PackageCompletion.CommandHandlers;

public class UpdatePackageCommandHandler : ICommandHandler<UpdatePackageCommand>
{
    private readonly IPackageCompletionService _completionService;

    public UpdatePackageCommandHandler(IPackageCompletionService completionService)
    {
        _completionService = completionService;
    }

    public async global::System.Threading.Tasks.Task HandleAsync(UpdatePackageCommand command, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
    {
        await _completionService.UpdatePackageAsync(command, cancellationToken).ConfigureAwait(false);
    }
}
