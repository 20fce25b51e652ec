/*
 * Handles the command that creates a new SSCC number. It loads the SSCC configuration for the
 * current company and the command's warehouse, gives its extension digit and base number to the
 * SSCC number service, then asks that service for the next number and returns it as a string. The
 * configuration must be loaded before Initialize, and Initialize must run before the number is
 * requested.
 */
using CYLATRO.Core.Contracts.Context;
using CYLATRO.Framework.CQRS.Commands.Abstractions;
using CYLATRO.WMS.Domain.Contracts.Shipment.Freight.Commands;
using CYLATRO.WMS.Domain.Contracts.Shipment.Freight.Services;

namespace CYLATRO.WMS.Domain.Shipment.Freight.Commands;

public sealed class CreateSsccNumberCommandHandler
    : ICommandHandler<CreateSsccNumberCommand, string>
{
    private readonly ISsccNumberService _ssccNumberService;
    private readonly ILoadSsccNumberConfigurationService _ssccNumberConfigurationService;
    private readonly IApplicationContext _applicationContext;

    public CreateSsccNumberCommandHandler(
        ISsccNumberService ssccNumberService,
        ILoadSsccNumberConfigurationService ssccNumberConfigurationService,
        IApplicationContext applicationContext)
    {
        _ssccNumberService = ssccNumberService;
        _ssccNumberConfigurationService = ssccNumberConfigurationService;
        _applicationContext = applicationContext;
    }

    public async System.Threading.Tasks.Task<string> HandleAsync(
        CreateSsccNumberCommand command,
        CancellationToken cancellationToken = default)
    {
        var ssccNumberConfiguration = await _ssccNumberConfigurationService
            .LoadSsccNumberConfigurationAsync(_applicationContext.CurrentCompany, command.WarenlagerKey)
            .ConfigureAwait(false);

        // SsccNumberService keeps the values from its first Initialize call and ignores later
        // ones, so this only takes effect on an instance not yet initialized.
        _ssccNumberService.Initialize(
            ssccNumberConfiguration.ExtensionDigit,
            ssccNumberConfiguration.GlnBaseNumber);

        return await _ssccNumberService
            .GetNewSsccNumberAsync(cancellationToken)
            .ConfigureAwait(false);
    }
}
