/*
 * Deletes a shipping box by key after confirming through GetByIdAsync that it exists. An
 * unsuccessful lookup becomes a ShippingBoxException with SHIPPING_BOX_NOT_FOUND, and DeleteAsync
 * is then not called.
 */
using CYLATRO.Framework.CQRS.Commands.Abstractions;
using CYLATRO.WMS.Domain.Contracts.ShippingBox;
using CYLATRO.WMS.Domain.Contracts.ShippingBox.Commands;
using Microsoft.Extensions.Logging;
using CYLATRO.WMS.Domain.Contracts.Exceptions.ShippingBox;

namespace CYLATRO.WMS.Domain.ShippingBox.Handlers;

/// <summary>
/// Command handler for deleting shipping boxes.
/// </summary>
public sealed class DeleteShippingBoxCommandHandler : ICommandHandler<DeleteShippingBoxCommand>
{
    private readonly IShippingBoxRepository _repository;
    private readonly ILogger<DeleteShippingBoxCommandHandler> _logger;

    /// <summary>
    /// Initializes a new instance of the <see cref="DeleteShippingBoxCommandHandler"/> class.
    /// </summary>
    /// <param name="repository">The shipping box repository.</param>
    /// <param name="logger">The logger.</param>
    public DeleteShippingBoxCommandHandler(
        IShippingBoxRepository repository,
        ILogger<DeleteShippingBoxCommandHandler> logger)
    {
        _repository = repository;
        _logger = logger;
    }

    /// <inheritdoc/>
    public async Task HandleAsync(
        DeleteShippingBoxCommand command,
        CancellationToken cancellationToken = default)
    {
        _logger.LogInformation(
            "Deleting shipping box {ShippingBoxId}",
            command.ShippingBoxId.kLhm);

        // The loaded box itself is not used. The lookup serves only as an existence check, so a
        // missing box is reported with a domain error code instead of being passed on to
        // DeleteAsync.
        var exists = await _repository
            .GetByIdAsync(command.ShippingBoxId, cancellationToken)
            .ConfigureAwait(false);

        if (!exists.IsSuccess)
        {
            throw new ShippingBoxException("SHIPPING_BOX_NOT_FOUND");
        }

        // Reached only after a successful lookup for the same ShippingBoxId.
        await _repository.DeleteAsync(command.ShippingBoxId, cancellationToken).ConfigureAwait(false);

        _logger.LogInformation(
            "Deleted shipping box {ShippingBoxId}",
            command.ShippingBoxId.kLhm);
    }
}
