/*
 * Persists packed package containers: their package ids, their content lines and, for freight
 * shipments, their SSCC dimension data. SavePackagesAsync runs SavePackageItemsAsync, which saves
 * the ids before the contents, and then SavePackageDimensionAsync. Each step is switched on or off
 * by a flag from the shipment application service and returns quietly when it is off. Saving
 * several ids can raise package-id-created events through the packing event publisher.
 */
using CYLATRO.Core.Contracts.Context;
using CYLATRO.Database;
using CYLATRO.Infrastructure.Ioc;
using CYLATRO.Shared.Extensions;
using CYLATRO.WMS.Domain.Contracts.Shipment;
using CYLATRO.WMS.Domain.Contracts.Shipment.Freight;
using CYLATRO.WMS.Domain.Contracts.Shipment.Freight.Repositories;
using CYLATRO.WMS.Domain.Contracts.Shipment.Packages;
using CYLATRO.WMS.Domain.Contracts.Shipment.Packages.Services;
using CYLATRO.WMS.Domain.Shipment.Packages.Domain;
using CYLATRO.WMS.Domain.Shipment.Packages.ExtensionMethods;
using CYLATRO.WMS.Domain.Shipment.PackageCompletion.Dtos;
using CYLATRO.WMS.Events.Contracts.Packing;
using MapsterMapper;
using Microsoft.Extensions.DependencyInjection;

namespace CYLATRO.WMS.Domain.Shipment.Packages.Services;

public class SavePackageService : ISavePackageService
{
    #region Ctor
    private readonly ISavePackageContentRepository _savePackageContentRepository;
    private readonly IApplicationContext _applicationContext;
    private readonly IPackageIdRepository _packageIdRepository;
    private readonly IWmsShipmentApplicationService _shipmentApplicationService;
    private readonly IPackageDimensionRepository _packageDimensionRepository;
    private readonly IPackingEventPublisher _packingEventPublisher;
    private readonly IMapper _mapper;

    /// <summary>
    /// Only the content repository and the mapper are checked for null. The application context
    /// falls back to the dependency resolver when it is not given, and the packing event publisher
    /// is always taken from the resolver rather than injected.
    /// </summary>
    public SavePackageService(ISavePackageContentRepository savePackageContentRepository,
        IPackageIdRepository packageIdRepository,
        IWmsShipmentApplicationService shipmentApplicationService,
        IPackageDimensionRepository packageDimensionRepository,
        IMapper mapper,
        IApplicationContext? applicationContext = null)
    {
        CodeGuard.ArgumentNotNull(savePackageContentRepository);
        CodeGuard.ArgumentNotNull(mapper);

        _savePackageContentRepository = savePackageContentRepository;
        _packageIdRepository = packageIdRepository;
        _shipmentApplicationService = shipmentApplicationService;
        _packageDimensionRepository = packageDimensionRepository;
        _mapper = mapper;
        _applicationContext = applicationContext ?? this.GetDependencyResolver().GetInstance<IApplicationContext>();
        _packingEventPublisher = this.GetDependencyResolver().GetInstance<IPackingEventPublisher>();
    }
    #endregion //Ctor

    #region Methods
    /// <summary>
    /// Turns each package into one DTO per content item, plus one per packaging item whose ItemId
    /// is not new. Each DTO is stamped with that package's VersandKey, and the results are
    /// flattened into one list.
    /// </summary>
    private static IReadOnlyCollection<SaveableContentItemDto> AggregatePackageContents(
        IReadOnlyCollection<IPackageContainer> packages)
    {
        return packages.SelectMany(packageContainer =>
        {
            var pallets = packageContainer
                .GetAllPackaging()
                .Where(x => !x.ItemId.IsNew());

            return packageContainer
                .GetAllContents()
                .Concat(pallets)
                .Select(contentItem => new SaveableContentItemDto
                                       {
                                           VersandKey = packageContainer.VersandKey,
                                           ArtikelKey = contentItem.ItemId,
                                           ArtNr = contentItem.ItemNumber,
                                           ArtName = contentItem.Name,
                                           Quantity = contentItem.Quantity
                                       });
        })
                    .ToReadOnly();
    }

    private bool CanSavePackageContent()
    {
        return _shipmentApplicationService.IsSavePackageServiceAvailable();
    }

    private bool CanSavePackage()
    {
        return _shipmentApplicationService.AllowSavePackageId();
    }

    /// <inheritdoc />
    public async Task SavePackagesAsync(IReadOnlyCollection<IPackageContainer> package, CancellationToken cancellationToken)
    {
        // Items are saved first, which also saves the package ids, and dimensions after that; the
        // cancellation token reaches only the dimension step.
        await SavePackageItemsAsync(package).ConfigureAwait(false);
        await SavePackageDimensionAsync(package, cancellationToken).ConfigureAwait(false);
    }

    private async Task SavePackageDimensionAsync(IReadOnlyCollection<IPackageContainer> package, CancellationToken cancellationToken)
    {
        // The global freight switch is checked first; when it is off, nothing is saved even for
        // freight shipping methods.
        if (!_shipmentApplicationService.AllowFreightShipment())
        {
            return;
        }

        var packages = new List<IPackageSscc>();
        foreach (var packageContainer in package)
        {
            // Each package is checked against its own shipping method, so in a mixed batch only
            // freight packages have their dimensions saved.
            if (_shipmentApplicationService.IsFreightShipmentActiveForShippingMethod(packageContainer.GetShippingConditions().kVersandArt))
            {
                packages.Add(packageContainer.PackageSsccModel);
            }
        }

        // Skips the repository call when no package qualified.
        if (packages.Count == 0)
        {
            return;
        }

        await _packageDimensionRepository.SavePackageDimensionAsync(packages, cancellationToken).ConfigureAwait(false);
    }

    /// <inheritdoc />
    public IReadOnlyCollection<IPackageIdent> GetLastSavedPackageIdents()
    {
        // Returns whatever the id repository exposes; this service stores no idents itself.
        return _packageIdRepository.SavedPackageIdentWithId;
    }

    /// <inheritdoc />
    public async Task SavePackageItemsAsync(IReadOnlyCollection<IPackageContainer> packages, IDatabaseConnection? databaseConnection = null)
    {
        // Ids are saved before the content check, so they are written even when content saving is
        // unavailable.
        await SavePackageIdsAsync(packages).ConfigureAwait(false);

        if (!CanSavePackageContent())
        {
            return;
        }

        var items = AggregatePackageContents(packages);
        // GetOrCreate receives the optional caller connection and a fresh factory connection,
        // which is created in every case because it is an argument. The using declaration disposes
        // the resulting session when the method ends.
        using var session = databaseConnection.GetOrCreate(_applicationContext.ConnectionFactory.GetDatabaseConnection());
        await _savePackageContentRepository.SaveContentOfPackagesItemsAsync(items, session).ConfigureAwait(false);
    }

    /// <inheritdoc />
    public async Task SavePackageIdAsync(IPackageIdent packageId)
    {
        // For this single-id variant, nothing is saved and no event is raised while id saving is
        // disallowed.
        if (!CanSavePackage())
        {
            return;
        }

        await _packageIdRepository.SavePackageIdAsync(packageId, _applicationContext.ConnectionFactory.GetDatabaseConnection()).ConfigureAwait(false);
    }

    /// <inheritdoc />
    public async Task<int> SavePackageIdsAsync(IReadOnlyCollection<IPackageContainer> packages)
    {
        // Returning here also means no events are raised.
        if (!CanSavePackage())
        {
            return 0;
        }

        // Idents are mapped to DTOs with Mapster before saving.
        var packageIdents = _mapper.Map<List<PackageIdentDto>>(packages.Select(x => x.PackageIdentModel));
        var result = await _packageIdRepository.SavePackageIdsAsync(packageIdents, _applicationContext.ConnectionFactory.GetDatabaseConnection()).ConfigureAwait(false);

        // Events follow only a positive result. In that case, every package whose ident has a
        // VersandKey raises one event, using the ident's order key and the package's shipping
        // method id.
        if (result > 0)
        {
            foreach (var package in packages)
            {
                var packageIdent = package.PackageIdentModel;
                if (packageIdent.VersandKey is not null)
                {
                    _packingEventPublisher.RaisePackageIdCreated(packageIdent.AuftragKey.kAuftrag, packageIdent.PackageId, package.GetShippingConditions().kVersandArt);
                }
            }
        }
        return result;
    }
    #endregion
}
