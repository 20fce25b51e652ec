/*
 * Handles the package completion data command by passing it unchanged, with its cancellation
 * token, to the package completion service's UpdatePackageCompletionDataAsync. Any checks and
 * persistence happen inside that service.
 */
using CYLATRO.Framework.CQRS.Commands.Abstractions;
using CYLATRO.WMS.Domain.Contracts.Shipment.PackageCompletion;
using CYLATRO.WMS.Domain.Contracts.Shipment.PackageCompletion.Commands;

namespace CYLATRO.WMS.Domain.Shipment.PackageCompletion.CommandHandlers;

public class UpdatePackageCompletionDataCommandHandler : ICommandHandler<UpdatePackageCompletionDataCommand>
{
    private readonly IPackageCompletionService _completionService;

    public UpdatePackageCompletionDataCommandHandler(IPackageCompletionService completionService)
    {
        _completionService = completionService;
    }

    public async global::System.Threading.Tasks.Task HandleAsync(UpdatePackageCompletionDataCommand andWeightCommand, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
    {
        await _completionService.UpdatePackageCompletionDataAsync(andWeightCommand, cancellationToken).ConfigureAwait(false);
    }
}
