// Stand-in for the host's own registrations: the framework services a module expects to find in the container.
using CYLATRO.Core.Contracts.Context;
using CYLATRO.Framework.Core.Telemetry;
using CYLATRO.Wawi.FeatureFlags.Core.Contracts.ApplicationsServices;
using CYLATRO.Wawi.License.Core.ApplicationServices;
using CYLATRO.Wawi.Stammdaten.Core.Contracts.NumberRanges.ApplicationServices;
using CYLATRO.Wawi.Warenlagerverwaltung.Core.Contracts.ApplicationServices;
using CYLATRO.WMS.Events.Contracts.Packing;
using CYLATRO.WMS.Events.Contracts.Shipping;
using Mapster;
using MapsterMapper;
using Microsoft.Extensions.DependencyInjection;

namespace CYLATRO.Domain.Host;

public static class HostServices
{
    /// <summary>
    /// Registers the framework services: Mapster (the global config, which module Startup scans into),
    /// logging, feature flags, licences, number ranges, stock booking, event publishers, telemetry and an
    /// application context for company 1.
    /// </summary>
    public static IServiceCollection AddHostFramework(this IServiceCollection services)
    {
        services.AddLogging();
        services.AddSingleton(TypeAdapterConfig.GlobalSettings);
        services.AddSingleton<IMapper>(provider => new Mapper(provider.GetRequiredService<TypeAdapterConfig>()));

        services.AddSingleton<FeatureFlagRegistry>();
        services.AddSingleton<IFeatureFlagRegistrator>(provider => provider.GetRequiredService<FeatureFlagRegistry>());
        services.AddSingleton<IFeatureFlagService>(provider => provider.GetRequiredService<FeatureFlagRegistry>());

        services.AddSingleton<LicenseRegistrar>();
        services.AddSingleton<LicenseServiceV2>();

        services.AddSingleton<INumberRangeService, NumberRangeService>();
        services.AddSingleton<IStockBookingService, StockBookingService>();

        services.AddSingleton<IPackingEventPublisher, PackingEventPublisher>();
        services.AddSingleton<IShipmentEventPublisher, ShipmentEventPublisher>();

        services.AddSingleton<ITelemetryService, TelemetryService>();
        services.AddSingleton<IMeterRepository, MeterRepository>();

        services.AddSingleton<IApplicationContext>(new ApplicationContext());

        return services;
    }
}
