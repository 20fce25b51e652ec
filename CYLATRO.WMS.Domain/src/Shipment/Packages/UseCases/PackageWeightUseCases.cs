/*
 * Computes the weight a package would have for given shipping conditions and items by running them
 * through the package service. This happens inside an event-suppression scope of the packing event
 * publisher. The steps must run in order: create the package, add its content items, then read the
 * current package's final weight.
 */
using CYLATRO.Data.Contracts.Keys;
using CYLATRO.WMS.Domain.Contracts.Shipment.Packages.Services;
using CYLATRO.WMS.Domain.Contracts.Shipment.Packages.UseCases;
using CYLATRO.WMS.Domain.Contracts.Shipment.PackageCompletion;
using CYLATRO.WMS.Domain.Shipment.Packages.Domain;
using CYLATRO.WMS.Events.Contracts.Packing;

namespace CYLATRO.WMS.Domain.Shipment.Packages.UseCases;

public class PackageWeightUseCases : IPackageWeightUseCases
{
    private readonly IPackageService _packageService;
    private readonly IPackingEventPublisher _packingEventPublisher;

    public PackageWeightUseCases(IPackageService packageService, IPackingEventPublisher packingEventPublisher)
    {
        _packageService = packageService;
        _packingEventPublisher = packingEventPublisher;
    }

    public async Task<decimal> GetWeightAsync(VersandartKey packageVersandArt, string packageVersandartName, bool isShippingPreparationVerwiegenAllowed,
        List<IPackageItemData> itemList, CancellationToken cancellationtoken)
    {
        // The using scope disposes the suppression handle when the block exits, whether by the
        // return at its end or by an exception.
        using (_packingEventPublisher.SuppressEvents())
        {
            // The package is created first because the later steps work through GetCurrentPackage.
            await _packageService.CreateAndAddPackageAsync(new ShippingConditions(packageVersandArt.kVersandart, packageVersandartName, isShippingPreparationVerwiegenAllowed)).ConfigureAwait(false);

            // Every item becomes a Normal content item with BomParentId 0 and carries both its
            // shipping weight and its fallback weight. ToList materializes the projection before
            // it is handed over.
            _packageService.AddContentItems(itemList.Select(x => new PackageContentItem
                {
                    BomParentId = 0,
                    ContentType = Contracts.Shipment.WeightCalculation.Domain.ContentType.Normal,
                    ItemId = x.ItemKey,
                    ItemNumber = x.ItemNumber,
                    Name = x.ItemName,
                    Quantity = x.Quantity,
                    ShippingWeight = x.Weight,
                    FallbackWeight = x.FallbackWeight
                })
                .ToList());

            // The result is FinalWeight as computed after all items were added.
            return _packageService.GetCurrentPackage().FinalWeight;
        }
    }
}
