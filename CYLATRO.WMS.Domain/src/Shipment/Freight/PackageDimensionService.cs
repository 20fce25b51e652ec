/*
 * Domain service that hands package dimension work to its repository. Saving wraps the single
 * package SSCC model in a collection for the repository and returns the collection the repository
 * gives back. Deleting a package dimension and looking up an item's dimensions go straight
 * through.
 */
using CYLATRO.Data.Contracts.Keys;
using CYLATRO.Shared.Extensions;
using CYLATRO.WMS.Domain.Contracts.Shipment.Freight;
using CYLATRO.WMS.Domain.Contracts.Shipment.Freight.Repositories;
using CYLATRO.WMS.Domain.Contracts.Shipment.Freight.Services;

namespace CYLATRO.WMS.Domain.Shipment.Freight;

public class PackageDimensionService : IPackageDimensionService
{
    private readonly IPackageDimensionRepository _packageDimensionRepository;

    public PackageDimensionService(IPackageDimensionRepository packageDimensionRepository)
    {
        _packageDimensionRepository = packageDimensionRepository;
    }

    public async System.Threading.Tasks.Task<IReadOnlyCollection<IPackageSscc>> SavePackageDimensionAsync(IPackageSscc packageSsccModel, CancellationToken cancellationToken)
    {
        // YieldToArray wraps the one model so it can go to the repository's save, which takes a
        // collection.
        return await _packageDimensionRepository.SavePackageDimensionAsync(
            packageSsccModel.YieldToArray(),
            cancellationToken).ConfigureAwait(false);
    }

    public async System.Threading.Tasks.Task DeletePackageDimensionAsync(IPackageSscc packagePackageSsccEntity)
    {
        await _packageDimensionRepository.DeletePackageDimensionAsync(packagePackageSsccEntity).ConfigureAwait(false);
    }
    
    /// <summary>
    /// Synchronous lookup; unlike the other two members it neither awaits nor takes a cancellation
    /// token.
    /// </summary>
    public IItemDimension GetItemDimension(ArtikelKey artikelKey)
    {
        return _packageDimensionRepository.GetItemDimension(artikelKey);
    }
}
