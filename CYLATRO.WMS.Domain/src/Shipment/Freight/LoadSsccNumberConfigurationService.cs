/*
 * Loads the SSCC number configuration for a company and a warehouse. Both keys are checked before
 * the repository is called, and the repository's result is returned as it comes.
 */
using CYLATRO.Data.Contracts.Keys;
using CYLATRO.Shared.Extensions;
using CYLATRO.WMS.Domain.Contracts.Shipment.Freight;
using CYLATRO.WMS.Domain.Contracts.Shipment.Freight.Repositories;
using CYLATRO.WMS.Domain.Contracts.Shipment.Freight.Services;

namespace CYLATRO.WMS.Domain.Shipment.Freight;

internal sealed class LoadSsccNumberConfigurationService
    : ILoadSsccNumberConfigurationService
{
    private readonly ILoadSsccNumberRepository _loadSsccNumberRepository;

    public LoadSsccNumberConfigurationService(ILoadSsccNumberRepository loadSsccNumberRepository)
    {
        _loadSsccNumberRepository = loadSsccNumberRepository;
    }

    public async System.Threading.Tasks.Task<ISsccNumberConfiguration> LoadSsccNumberConfigurationAsync(
        FirmaKey firmaKey,
        WarenlagerKey warenlagerKey)
    {
        // The checks run before any repository access, so a missing key fails here rather than
        // inside the data layer.
        CodeGuard.ArgumentNotNull(firmaKey, nameof(firmaKey));
        CodeGuard.ArgumentNotNull(warenlagerKey, nameof(warenlagerKey));

        return await _loadSsccNumberRepository
            .LoadSsccNumberConfigurationAsync(firmaKey, warenlagerKey)
            .ConfigureAwait(false);
    }
}
