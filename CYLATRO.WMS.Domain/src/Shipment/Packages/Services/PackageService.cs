/*
 * Manages the packages of one packing session as an in-memory list, in which one package is meant
 * to be active at a time, and keeps each package's weight and the published packing events in step
 * with its contents. CreateAndAddPackageAsync runs the whole path: it sets shipping conditions
 * (loading carrier weight settings and default packaging), then assigns the package a container
 * number and a package id from a number range and makes it active. Content, weight and packaging
 * changes all end in CalculatePackageWeight, which feeds the package contents and the stored BOM
 * definitions into the weight calculation service. Most methods that take no package act on
 * GetCurrentPackage and therefore need an active package to exist.
 */
using CYLATRO.Core.Contracts.Context;
using CYLATRO.Data.Contracts.Keys;
using CYLATRO.Framework.CQRS.Commands.Abstractions;
using CYLATRO.Infrastructure.Ioc;
using CYLATRO.Shared.Extensions;
using CYLATRO.WMS.Domain.Contracts.Shipment;
using CYLATRO.WMS.Domain.Contracts.Shipment.Freight;
using CYLATRO.WMS.Domain.Contracts.Shipment.Freight.Services;
using CYLATRO.WMS.Domain.Contracts.Shipment.Packages;
using CYLATRO.WMS.Domain.Contracts.Shipment.Packages.Services;
using CYLATRO.WMS.Domain.Contracts.Shipment.WeightCalculation.Domain;
using CYLATRO.WMS.Domain.Contracts.Shipment.WeightCalculation.Services;
using CYLATRO.WMS.Domain.Shipment.Packages.Domain;
using CYLATRO.WMS.Domain.Shipment.WeightCalculation;
using CYLATRO.WMS.Events.Contracts.Packing;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace CYLATRO.WMS.Domain.Shipment.Packages.Services;

/// <summary>
///     PackageService contains all logic for preparing packages for shipping.
///     Keeps track of all packages and their contents.
/// </summary>
public class PackageService : IPackageService
{
    /// <summary>
    /// One calculator instance is shared by all packages; CalculatePackageWeight reconfigures it
    /// with config, contents and BOM definitions before every Invoke, so no settings from a
    /// previous package survive.
    /// </summary>
    private readonly IWeightCalculationService _weightCalculationService;
    private readonly IConfigRepository _configRepository;
    private readonly IApplicationContext _applicationContext;
    private readonly IPackingEventPublisher _packingEventPublisher;
    /// <summary>
    /// List order matters: AssignSequentialPackageIds numbers packages by position, and
    /// RemovePackageAsync activates the last entry when no package is active.
    /// </summary>
    private readonly List<IPackageContainer> _packagesList = [];
    /// <summary>
    /// Replaced as a whole by AddBomDefinitions and passed to every weight calculation.
    /// </summary>
    private readonly List<IBomDefinition> _bomDefinitions = [];
    private readonly ILoadPackageIdService _loadPackageIdService;
    private readonly ICommandsMediator _commandMediator;
    private readonly IWmsShipmentApplicationService _shipmentApplicationService;
    private readonly IPackageDimensionService _packageDimensionService;
    private readonly IPackageIdRepository _packageIdRepository;

    /// <summary>
    /// Only the config repository and an optional application context come in as arguments; every
    /// other collaborator is resolved from the dependency resolver. configRepository is checked
    /// with ArgumentNotNull.
    /// </summary>
    public PackageService(
        IConfigRepository configRepository,
        IApplicationContext? applicationContext = null)
    {
        configRepository.ArgumentNotNull(nameof(configRepository));

        // When no application context is passed, one is resolved from the container.
        _applicationContext = applicationContext ?? global::CYLATRO.Infrastructure.Ioc.ObjectExtensions.GetDependencyResolver(this).GetInstance<IApplicationContext>();
        _commandMediator = global::CYLATRO.Infrastructure.Ioc.ObjectExtensions.GetDependencyResolver(this).GetInstance<ICommandsMediator>();
        _configRepository = configRepository;
        _weightCalculationService = global::CYLATRO.Infrastructure.Ioc.ObjectExtensions.GetDependencyResolver(this).GetInstance<IWeightCalculationService>();
        _shipmentApplicationService = global::CYLATRO.Infrastructure.Ioc.ObjectExtensions.GetDependencyResolver(this).GetInstance<IWmsShipmentApplicationService>();
        _packageDimensionService = global::CYLATRO.Infrastructure.Ioc.ObjectExtensions.GetDependencyResolver(this).GetInstance<IPackageDimensionService>();
        _loadPackageIdService = global::CYLATRO.Infrastructure.Ioc.ObjectExtensions.GetDependencyResolver(this).GetInstance<ILoadPackageIdService>();
        _packageIdRepository = global::CYLATRO.Infrastructure.Ioc.ObjectExtensions.GetDependencyResolver(this).GetInstance<IPackageIdRepository>();
        _packingEventPublisher = global::CYLATRO.Infrastructure.Ioc.ObjectExtensions.GetDependencyResolver(this).GetInstance<IPackingEventPublisher>();
    }

    /// <summary>
    /// Fills gaps instead of taking the maximum plus one: with container numbers 1, 2 and 4 in use
    /// it returns 3, and with an empty list it returns 1.
    /// </summary>
    private int GetSmallestUniquePackageId()
    {
        HashSet<int> usedIds = new HashSet<int>(_packagesList.Select((IPackageContainer p) => p.PackageContainerId));
        int num = 1;
        while (usedIds.Contains(num))
        {
            num++;
        }

        return num;
    }

    /// <summary>
    /// Renumbers 1..n by list position, so after container 2 of 1, 2, 3 is removed, the former 3
    /// becomes 2.
    /// </summary>
    private void AssignSequentialPackageIds()
    {
        for (int i = 0; i < _packagesList.Count; i++)
        {
            _packagesList[i].PackageContainerId = i + 1;
        }
    }

    /// <summary>
    /// Rejected when any package in this session already carries the id, including the active
    /// package itself, so setting the same value twice returns false the second time. It is also
    /// rejected when the database holds any record for the id whose PackageState is not 5.
    /// </summary>
    private bool CanSetCustomPackageId(string customPackageId)
    {
        if (_packagesList.Any((IPackageContainer packageContainer) => packageContainer.PackageIdentModel.CustomPackageId == customPackageId))
        {
            return false;
        }

        if (_packageIdRepository.LoadPackageId(customPackageId, _applicationContext.ConnectionFactory.GetDatabaseConnection()).Any((o) => o.PackageState != 5))
        {
            return false;
        }

        return true;
    }


    public void RemovePackagingFromPackage(IPackageContainer package)
    {
        // Item ids are captured before RemoveAllPackaging, because afterwards the packaging can no
        // longer be read from the package; each captured entry raises its own event, so duplicates
        // raise duplicates.
        List<int> removedItemIds = package.GetAllPackaging().Select(x => x.ItemId.kArtikel).ToList();

        package.RemoveAllPackaging();

        int orderId = package.GetShippingConditions().kAuftrag;
        foreach (int itemId in removedItemIds)
        {
            _packingEventPublisher.RaisePackagingMaterialRemoved(orderId, itemId, package.PackageIdentModel.PackageId);
        }
    }

    /// <summary>
    /// Works on the container passed in, not on the current package. The weight is recalculated
    /// before events are raised, and only items of ContentType.Packaging produce a
    /// PackagingMaterialAdded event.
    /// </summary>
    public IPackageContainer AddContentItemsForPackage
    (
        IPackageContainer packageContainer,
        IList<IPackageContentItem> packageContentItems
    )
    {
        packageContainer.ArgumentNotNull(nameof(packageContainer));
        packageContentItems.ArgumentNotNull(nameof(packageContentItems));

        packageContainer.AddContentItems(packageContentItems);
        CalculatePackageWeight(packageContainer);

        foreach (IPackageContentItem packaging in packageContentItems.Where(i => i.ContentType == ContentType.Packaging))
        {
            _packingEventPublisher.RaisePackagingMaterialAdded(
                packageContainer.GetShippingConditions().kAuftrag,
                packaging.ItemId.kArtikel,
                packageContainer.PackageIdentModel.PackageId);
        }

        return packageContainer;
    }


    /// <summary>
    /// Conditions must be set first: AddPackageAsync reads kAuftrag and kVersandArt from them for
    /// the order key and the PackageCreated event.
    /// </summary>
    public async Task CreateAndAddPackageAsync(IShippingConditions shippingConditions)
    {
        PackageContainer package = new PackageContainer();
        await SetShippingConditionsAsync(package, shippingConditions).ConfigureAwait(false);
        await AddPackageAsync(package).ConfigureAwait(false);
    }

    public async Task<IPackageService> SetShippingConditionsAsync
    (
        IPackageContainer package,
        IShippingConditions shippingConditions)
    {
        // The carrier weight settings must be loaded before the package weight is calculated
        // below. Otherwise CalculatePackageWeight does not see CylatroShippingConditions.
        await AddCylatroShippingConfigAsync(shippingConditions).ConfigureAwait(false);
        package.SetShippingConditions(shippingConditions);

        package.CorrectionWeight = 0.0m;

        // Standard-Verpackungen hinzufügen OHNE Events
        using (_packingEventPublisher.SuppressEvents())
        {
            // Because events are suppressed here, the only event this method raises is
            // ShippingMethodUpdated; CorrectionWeight was reset to zero just before, while
            // CustomWeight is left as it was.
            await AddDefaultPackagingAsync(package).ConfigureAwait(false);
        }

        CalculatePackageWeight(package);

        int orderId = package.GetShippingConditions().kAuftrag;
        int shippingMethodId = shippingConditions.kVersandArt;
        _packingEventPublisher.RaiseShippingMethodUpdated(orderId, shippingMethodId);

        return this;
    }

    /// <summary>
    /// Materialised once so the same items are used for adding and for the event loop;
    /// GetCurrentPackage throws when no package is active.
    /// </summary>
    public IPackageService AddContentItems(IEnumerable<IPackageContentItem> packageContentItems)
    {
        IList<IPackageContentItem> contentItems = packageContentItems.ToList();
        IPackageContainer container = GetCurrentPackage().AddContentItems(contentItems);
        CalculatePackageWeight(container);

        foreach (IPackageContentItem packaging in contentItems.Where(i => i.ContentType == ContentType.Packaging))
        {
            _packingEventPublisher.RaisePackagingMaterialAdded(
                container.GetShippingConditions().kAuftrag,
                packaging.ItemId.kArtikel,
                container.PackageIdentModel.PackageId);
        }

        return this;
    }

    /// <summary>
    /// Unlike adding, removing content raises no events here.
    /// </summary>
    public IPackageService RemoveContentItems(IEnumerable<IPackageContentItem> packageContentItems)
    {
        var items = packageContentItems.ToList();
        IPackageContainer package = GetCurrentPackage().RemoveContentItems(items);
        CalculatePackageWeight(package);

        return this;
    }

    public IPackageService RemoveContentItemFromCurrentPackage(int contentItemId, ContentType type, decimal quantity)
    {
        // The item is looked up before removal, because RemoveContentItem may drop it entirely and
        // its article key is needed for the event afterwards.
        IPackageContentItem? itemInfo = GetCurrentPackage().GetAllContents()
            .FirstOrDefault(x => x.PosId == contentItemId && x.ContentType == type);

        IPackageContainer package = GetCurrentPackage().RemoveContentItem(contentItemId, type, quantity);
        CalculatePackageWeight(package);

        // Only raise event if we have the item info (store current values before deletion)
        if (itemInfo != null && type != ContentType.Packaging)
        {
            // The package id is attached to the event only when package content tracking is
            // enabled; otherwise null is sent.
            string? packageIdForTracking = _shipmentApplicationService.IsTrackPackageContentEnabled
                ? package.PackageIdentModel.PackageId
                : null;

            // The event carries the requested quantity, not the item's stored quantity, and
            // packaging removals never raise it.
            _packingEventPublisher.RaisePositionRemoved(
                package.GetShippingConditions().kAuftrag,
                itemInfo.ItemId.kArtikel,
                quantity,
                "", // Quantity text
                "", // Unit
                null, // Batch data
                packageIdForTracking);
        }

        return this;
    }

    public IPackageService AddBomDefinitions(IList<IBomDefinition> bomDefinitions)
    {
        // Replaces rather than merges; an empty list leaves no BOM definitions for later weight
        // calculations.
        _bomDefinitions.Clear();
        _bomDefinitions.AddRange(bomDefinitions);

        return this;
    }

    public async Task AddCylatroShippingConfigAsync(IShippingConditions shippingConditions)
    {
        // Non-Cylatro shipping keeps its conditions untouched.
        if (!shippingConditions.IsCylatroShipping)
        {
            return;
        }

        IList<ICylatroShippingConfigEntity> result = await _configRepository
            .LoadCylatroShippingConfigAsync(shippingConditions.kVersandArt,
                _applicationContext.ConnectionFactory.GetDatabaseConnection()).ConfigureAwait(false);

        // The carrier settings are built only when exactly three config entries come back. With
        // any other count, the CylatroShippingConditions already on the conditions are left
        // unchanged.
        if (result.Count == 3)
        {
            // Keys are matched with an exact, case-sensitive Equals. A missing key falls back to
            // "0" for the weights and false for auto-calculation; values are parsed with the
            // current culture, so its decimal separator applies, and a non-numeric value makes
            // decimal.Parse throw.
            ICylatroShippingConfigEntity? fixedShippingWeightEntity =
                result.FirstOrDefault(x => x.Key.Equals("Weight"));

            ICylatroShippingConfigEntity? minShippingWeightEntity =
                result.FirstOrDefault(x => x.Key.Equals("MinWeight"));

            ICylatroShippingConfigEntity? autoCalcShippingWeightEntity =
                result.FirstOrDefault(x => x.Key.Equals("AutoCalcWeight"));

            shippingConditions.CylatroShippingConditions = new CylatroShippingConditions
            {
                AutoCalcShippingWeight = autoCalcShippingWeightEntity != null &&
                                         autoCalcShippingWeightEntity.Value.Equals("True",
                                             StringComparison.InvariantCultureIgnoreCase),
                FixedShippingWeight =
                    decimal.Parse(fixedShippingWeightEntity?.Value ?? "0", CultureInfo.CurrentCulture),
                MinShippingWeight =
                    decimal.Parse(minShippingWeightEntity?.Value ?? "0", CultureInfo.CurrentCulture)
            };
        }
    }

    /// <summary>
    /// Loads candidate packaging for the shipping method, order and kKartonPlatz, keeps entries
    /// with nStandard above zero and orders them by nStandard, highest first; with values 0, 2 and
    /// 5 the entry with 5 is chosen. Only that first entry becomes one packaging item with quantity
    /// 1, and nothing is added when no entry qualifies. The weight is not recalculated here;
    /// callers do it.
    /// </summary>
    public async Task<IPackageService> AddDefaultPackagingAsync(IPackageContainer packageContainer)
    {
        IShippingConditions shippingConditions = packageContainer.GetShippingConditions();
        IList<IPackagingEntity> defaultPackaging = (await _configRepository
                .LoadDefaultPackagingAsync(shippingConditions.kVersandArt, shippingConditions.kAuftrag,
                    shippingConditions.kKartonPlatz)
                .ConfigureAwait(false)).Where((IPackagingEntity x) => x.nStandard > 0)
            .OrderByDescending((IPackagingEntity x) => x.nStandard).ToList();

        PackageContentItem? selected = defaultPackaging.Select(x => new PackageContentItem
        {
            PosId = x.kArtikel,
            ItemId = new ArtikelKey(x.kArtikel),
            ItemNumber = x.ArtNr ?? string.Empty,
            Quantity = 1.0m,
            ShippingWeight = x.VersandGewicht,
            ContentType = ContentType.Packaging,
            Name = x.Name
        }).FirstOrDefault();

        if (selected != null)
        {
            // The single item is passed as a one-element collection.
            packageContainer.AddContentItems(selected.YieldToArray());
        }

        return this;
    }

    public async Task AddPackageAsync(IPackageContainer packageToAdd)
    {
        // The container number is a small per-session index, separate from the PackageId string
        // assigned next.
        packageToAdd.PackageContainerId = GetSmallestUniquePackageId();
        // Every call draws a new id from the number range, so each added package consumes one.
        packageToAdd.PackageIdentModel.PackageId = await GetPackageIdFromNumberRangeAsync().ConfigureAwait(false);

        // An order key already set on the package (kAuftrag > 0) is kept; otherwise it is built
        // from the shipping conditions.
        packageToAdd.PackageIdentModel.AuftragKey = packageToAdd.PackageIdentModel.AuftragKey.kAuftrag > 0
            ? packageToAdd.PackageIdentModel.AuftragKey
            : new VerkaufAuftragKey(packageToAdd.GetShippingConditions().kAuftrag);

        // After adding, the loop below makes the new package the active one and deactivates all
        // others; it iterates a copy of the list.
        _packagesList.Add(packageToAdd);

        // Nur das neue Packstück aktiv setzen
        foreach (IPackageContainer package in _packagesList.ToList())
        {
            package.IsActive = package.PackageContainerId == packageToAdd.PackageContainerId;
        }

        CalculatePackageWeight(packageToAdd);

        // Raise PackageCreated event
        var newPackageOrderId = packageToAdd.PackageIdentModel.AuftragKey.kAuftrag;
        var newPackageId = packageToAdd.PackageIdentModel.PackageId;
        var newPackageShippingMethod = packageToAdd.GetShippingConditions().kVersandArt;

        _packingEventPublisher.RaisePackageCreated(
            newPackageOrderId,
            newPackageId,
            newPackageShippingMethod);
    }

    public async Task RemovePackageAsync(int packageContainerId)
    {
        // Single throws when no package, or more than one, has this container number.
        IPackageContainer containerToDelete = _packagesList
            .Single((IPackageContainer x) => x.PackageContainerId == packageContainerId);

        _packagesList.Remove(containerToDelete);

        // Raise PackageRemoved event with shipping method ID
        var deletedPackageOrderId = containerToDelete.GetShippingConditions().kAuftrag;
        var deletedPackageId = containerToDelete.PackageIdentModel.PackageId;
        var deletedPackageShippingMethod = containerToDelete.GetShippingConditions().kVersandArt;

        _packingEventPublisher.RaisePackageRemoved(
            deletedPackageOrderId,
            deletedPackageId,
            deletedPackageShippingMethod);

        // When the last package is gone there is nothing to activate, recalculate or renumber, but
        // its freight data is still deleted.
        if (_packagesList.Count == 0)
        {
            if (containerToDelete.PackageSsccModel.PackageFreightShipmentDataId > 0)
            {
                await DeletePackageFreightShipmentDataAsync(containerToDelete.PackageSsccModel).ConfigureAwait(false);
            }

            return;
        }

        // Removing the active package leaves none active, so the last remaining package takes
        // over.
        if (_packagesList.Count > 0 && _packagesList.Any(x => x.IsActive) == false)
        {
            _packagesList.Last().IsActive = true;
        }

        IPackageContainer currentPackage = GetCurrentPackage();
        CalculatePackageWeight(currentPackage);

        // Renumbering changes the container numbers of packages that followed the removed one, so
        // numbers read before a removal no longer match.
        AssignSequentialPackageIds();

        // Freight dimension data is deleted only when the removed package has a stored id above
        // zero.
        if (containerToDelete.PackageSsccModel.PackageFreightShipmentDataId > 0)
        {
            await DeletePackageFreightShipmentDataAsync(containerToDelete.PackageSsccModel).ConfigureAwait(false);
        }
    }

    private async Task DeletePackageFreightShipmentDataAsync(IPackageSscc packageSsccEntity)
    {
        await _packageDimensionService.DeletePackageDimensionAsync(packageSsccEntity).ConfigureAwait(false);
    }

    /// <summary>
    /// Clears without events or freight cleanup; GetCurrentPackage then throws until a package is
    /// added again.
    /// </summary>
    public void RemoveAllPackages()
    {
        _packagesList.Clear();
    }

    public IPackageContainer GetCurrentPackage()
    {
        // First throws InvalidOperationException when no package is active.
        return _packagesList.First((IPackageContainer x) => x.IsActive);
    }

    public IReadOnlyList<IPackageContainer> GetPackages()
    {
        // A read-only view of the live list, so it reflects later additions and removals.
        return _packagesList.AsReadOnly();
    }

    /// <summary>
    /// Builds the calculator config from the shipping conditions and the package's custom and
    /// correction weights. Carrier values are applied only when IsCylatroShipping is set and
    /// CylatroShippingConditions were loaded; auto-calculation selects ContentWeight mode,
    /// otherwise FixedGross.
    /// </summary>
    public void CalculatePackageWeight(IPackageContainer package)
    {
        IShippingConditions shippingConditions = package.GetShippingConditions();

        CalculatorConfig calculatorConfig = new CalculatorConfig
        {
            WeightObligation = shippingConditions.WeightObligation,
            AdditionalWeight = shippingConditions.AdditionalWeight,
            CustomWeight = package.CustomWeight,
            CorrectionWeight = package.CorrectionWeight
        };

        if (shippingConditions.IsCylatroShipping && shippingConditions.CylatroShippingConditions != null)
        {
            calculatorConfig.FixedShippingValue = shippingConditions.CylatroShippingConditions.FixedShippingWeight;
            calculatorConfig.MinShippingValue = shippingConditions.CylatroShippingConditions.MinShippingWeight;
            calculatorConfig.CylatroShippingLabelsWeightCalculationMode =
                shippingConditions.CylatroShippingConditions.AutoCalcShippingWeight
                    ? CylatroShippingLabelsWeightCalculationMode.ContentWeight
                    : CylatroShippingLabelsWeightCalculationMode.FixedGross;
        }

        _weightCalculationService
            .SetConfig(calculatorConfig)
            .SetPackageContents(package.Items)
            .SetBomDescription(_bomDefinitions);

        // Both the calculated weight and the final weight are stored on the package;
        // CalculateWeightDifference later reads the calculated one.
        IWeightResult result = _weightCalculationService.Invoke();
        package.CalculatedWeight = result.CalculatedWeight;
        package.FinalWeight = result.FinalWeight;
    }

    public void CalculateAllPackageWeight()
    {
        foreach (IPackageContainer package in _packagesList)
        {
            CalculatePackageWeight(package);
        }
    }

    public bool SetPackageIdForActivePackage(string customPackageId)
    {
        // On conflict the active package is left unchanged and false is returned.
        if (!CanSetCustomPackageId(customPackageId))
        {
            return false;
        }

        GetCurrentPackage().PackageIdentModel.CustomPackageId = customPackageId;

        return true;
    }

    public async Task<string> GetPackageIdFromNumberRangeAsync()
    {
        return await _loadPackageIdService.GetPackageIdAsync().ConfigureAwait(false);
    }

    public List<int> GetPackageIds()
    {
        // Returned in list order, one data key per package.
        return _packagesList.Select(package => package.PackageIdentModel.PackageIdDataKey).ToList();
    }

    public IPackageService CalculateWeightDifference(decimal customWeight, IPackageContainer package)
    {
        decimal oldWeight = package.CalculatedWeight;
        // The correction is the gap between the requested weight and the last calculated weight:
        // calculated 2.5 and requested 3.0 gives 0.5.
        decimal newWeight = customWeight - oldWeight;

        // With no calculated weight yet, the whole requested weight becomes the correction:
        // calculated 0 and requested 3.0 gives 3.0.
        if (oldWeight == 0m)
        {
            newWeight = customWeight;
        }

        package.CorrectionWeight = newWeight;

        return this;
    }

    public void SetPackageWeight(IPackageContainer package, decimal weight)
    {
        package.ArgumentNotNull(nameof(package));

        package.CustomWeight = weight;
        // The correction is derived from the previous calculated weight, then the recalculation
        // below uses both the new custom weight and this correction.
        CalculateWeightDifference(weight, package);
        CalculatePackageWeight(package);

        var orderId = package.GetShippingConditions().kAuftrag;
        var packageId = package.PackageIdentModel.PackageId;
        var finalWeight = package.FinalWeight;

        // The event reports FinalWeight after recalculation, not the weight passed in.
        _packingEventPublisher.RaiseWeightUpdated(
            orderId,
            packageId,
            finalWeight);
    }
}
