/*
 * Registers the WMS domain's services with the container, and at startup adds its feature flags,
 * license types and mapping rules to whichever of those registries exist. Configure sets the
 * lifetimes: the application, shipment and picklist services are single shared instances, and the
 * remaining registrations are transient. Startup touches a registry only when the resolver can
 * supply it, so a host without feature flags, licensing or Mapster still gets the other two parts.
 */
using CYLATRO.Framework.CQRS;
using CYLATRO.Infrastructure.Ioc;
using CYLATRO.Infrastructure.Modularity;
using CYLATRO.Wawi.FeatureFlags.Core.Contracts.ApplicationsServices;
using CYLATRO.Wawi.License.Core.ApplicationServices;
using CYLATRO.Wawi.License.Core.Domain.Keys;
using CYLATRO.WMS.Domain.Contracts.FeatureFlags;
using CYLATRO.WMS.Domain.Contracts.Licenses;
using CYLATRO.WMS.Domain.Contracts.Shipment;
using CYLATRO.WMS.Domain.Contracts.Shipment.Freight.Services;
using CYLATRO.WMS.Domain.Contracts.Shipment.Packages;
using CYLATRO.WMS.Domain.Contracts.Shipment.Packages.Services;
using CYLATRO.WMS.Domain.Contracts.Shipment.Packages.UseCases;
using CYLATRO.WMS.Domain.Contracts.Shipment.PackageCompletion;
using CYLATRO.WMS.Domain.Contracts.Verpacken;
using CYLATRO.WMS.Domain.Contracts.Shipment.WeightCalculation.Services;
using CYLATRO.WMS.Domain.Contracts.WMS.ApplicationService;
using CYLATRO.WMS.Domain.Picklists;
using CYLATRO.WMS.Domain.Shipment.ApplicationService;
using CYLATRO.WMS.Domain.Shipment.Freight;
using CYLATRO.WMS.Domain.Shipment.Packages.Services;
using CYLATRO.WMS.Domain.Shipment.Packages.UseCases;
using CYLATRO.WMS.Domain.Shipment.PackageCompletion.Services;
using CYLATRO.WMS.Domain.Shipment.WeightCalculation;
using CYLATRO.WMS.Domain.Verpacken.Services;
using CYLATRO.WMS.Domain.WMS;
using Microsoft.Extensions.DependencyInjection;

namespace CYLATRO.WMS.Domain;

public sealed class WmsDomainModule : CoreModuleBase
{
    /// <summary>
    /// The module name comes from the class name, so renaming the class changes it.
    /// </summary>
    public static string Name => nameof(WmsDomainModule);

    /// <summary>
    /// Path of the file of the assembly that contains this module, as reported by
    /// Assembly.Location.
    /// </summary>
    public static string FileName => typeof(WmsDomainModule).Assembly.Location;

    public override void Configure(ITypeRegistrar serviceCollection)
    {
        // Shipment-Domain: Fracht-Services (SSCC, GS1-128-Barcode usw.)
        RegisterShipmentFreightServices(serviceCollection);

        // Shipment-Domain: Package-Completion/-Cancellation (Order-Finalisierung).
        RegisterShipmentPackageCompletionServices(serviceCollection);

        // As a singleton, one instance per container holds WarenlagerKey and the database
        // connection for every consumer. It also keeps the one IWmsWarehouseLocationService it
        // received when it was created, even though that service is registered as transient.
        serviceCollection.AddSingleton<IWmsApplicationService, WmsApplicationService>();

        // Paket-/Gewichts-Domain (use-case-getrieben):
        serviceCollection.AddTransient<IPackageWeightUseCases, PackageWeightUseCases>();
        serviceCollection.AddTransient<IPackageService, PackageService>();

        serviceCollection.AddSingleton<IWmsShipmentApplicationService, WmsShipmentApplicationService>();
        serviceCollection.AddSingleton<IPicklistService, PicklistService>();
        serviceCollection.AddTransient<IWmsInventoryService, Inventory.WmsInventoryService>();
        // Transient, so each resolve creates a new instance with its own unset warehouse key. Only
        // the instance held by the application service receives a key through SetWarenlager.
        serviceCollection.AddTransient<IWmsWarehouseLocationService, WarenlagerPlatz.WmsWarehouseLocationService>();
        serviceCollection.AddTransient<IWeightCalculationService, WeightCalculationService>();
        serviceCollection.AddTransient<IRepackService, RepackService>();
        serviceCollection.AddTransient<IPackingSessionService, PackingSessionService>();
        serviceCollection.AddTransient<ILoadPackageIdService, LoadPackageIdService>();

        // CQRS-Use-Case-Framework (IUseCaseHandler/ICommand/IQuery + Handler-Discovery).
        serviceCollection.AddCQRS();

        // Verpacken-Feature: Picklisten-Suche per Box-Scan sowie
        // Picklisten-Identifikations-Aufloesung.
        serviceCollection.AddTransient<IFindPicklisteForBoxScanService, FindPicklisteForBoxScanService>();
        serviceCollection.AddTransient<IResolvePicklistenIdentifikationService, ResolvePicklistenIdentifikationService>();
    }

    private static void RegisterShipmentPackageCompletionServices(ITypeRegistrar serviceCollection)
    {
        serviceCollection.AddTransient<IPackageCompletionService, PackageCompletionService>();
    }

    /// <summary>
    /// Declared with IServiceCollection while Configure passes an ITypeRegistrar, so the registrar
    /// must be usable as a service collection for this call.
    /// </summary>
    private static void RegisterShipmentFreightServices(IServiceCollection serviceCollection)
    {
        // Atom-Services
        serviceCollection.AddTransient<IPackageDimensionService, PackageDimensionService>();
        serviceCollection.AddTransient<ILoadSsccNumberConfigurationService, LoadSsccNumberConfigurationService>();
        serviceCollection.AddTransient<ISsccNumberModel, SsccNumberModel>();
        serviceCollection.AddTransient<ISsccCheckDigitCalculator, SsccCheckDigitCalculator>();
        serviceCollection.AddTransient<ISsccNumberBuilder, SsccNumberBuilder>();
        // All SSCC collaborators are transient, so each resolve of one of these services builds
        // new instances of its dependencies.
        serviceCollection.AddTransient<ISsccNumberService, SsccNumberService>();
    }

    public override void Startup(IInstanceResolver instanceResolver)
    {
        // When no registrator is registered, TryGetInstance returns false and the block is
        // skipped, so no flags are added and no error is raised.
        if (instanceResolver.TryGetInstance<IFeatureFlagRegistrator>(out var featureFlagRegistrator))
        {
            featureFlagRegistrator
                .Register(Features.WmsAutostoreBinCallbackFeature)
                .Register(Features.WmsPackageInsightFeature)
                .Register(Features.WmsBinTransferFeature)
                .Register(Features.WmsShippingPreperationFeature)
                .Register(Features.WmsGoodsReceiptAiFeature)
                .Register(Features.WmsShipmentApiFeature)
                .Register(Features.WmsOrderPickingTransformationFeature)
                .Register(Features.WmsPickListsTransformationFeature);
        }

        if (instanceResolver.TryGetInstance<LicenseRegistrar>(out var licenseRegistrar))
        {
            // Each call returns the registrar, which lets session-limit license types and feature
            // license keys be added in one chain.
            licenseRegistrar
                .RegisterType<SessionLimitWmsLicense>()
                .RegisterType<SessionLimitPacktischLicense>()
                .RegisterType<SessionLimitWmsMobileLicense>()
                .RegisterType<SessionLimitPacktischMobileLicense>()
                .Register<FeatureWmsIdentischeAuftraegeLicenseKey>()
                .Register<FeatureRepackAndSavePackageContentLicenseKey>()
                .Register<FeatureShippingPreperationLicenseKey>()
                .Register<FeatureWmsPickPackLicenseKey>()
                .Register<FeatureFreightShipmentLicenseKey>()
                .Register<FeatureShippingCompletionLicenseKey>();
        }

        if (instanceResolver.TryGetInstance<Mapster.TypeAdapterConfig>(out var typeAdapterConfig))
        {
            // Mapster's Scan finds the IRegister mapping configurations in this assembly and
            // applies them to the shared TypeAdapterConfig.
            typeAdapterConfig.Scan(typeof(WmsDomainModule).Assembly);
        }
    }
}
