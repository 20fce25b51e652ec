/*
 * Loads the module over fresh in-memory data seeded with warehouse 1 and bin-location type 1, one
 * container per constructed host. The steps run in order: registrations, Configure, building the
 * provider, DiContainer.Initialize, then Startup, so Startup gets a built container. Commands and
 * Queries resolve their mediator from that provider each time they are read.
 */
using CYLATRO.Domain.Host;
using CYLATRO.Framework.CQRS.Commands.Abstractions;
using CYLATRO.Framework.CQRS.Queries.Abstractions;
using CYLATRO.Infrastructure.Ioc;
using CYLATRO.WMS.Domain.Data.InMemory;
using Microsoft.Extensions.DependencyInjection;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CYLATRO.WMS.Domain.Tests;

/// <summary>
/// Loads the module as a host does: host framework and data layer registered, Configure, container
/// built, Startup.
/// </summary>
internal sealed class ModuleHost
{
    public const int WarehouseId = 1;

    public ModuleHost()
    {
        var registrar = new TypeRegistrar();
        registrar.AddHostFramework();
        // Data is already set here, because property initializers run before the constructor body.
        registrar.AddInMemoryDataLayer(Data);
        Data.AddWarehouse(WarehouseId);
        Data.AddBinLocationType(1, "Standard");

        var module = new WmsDomainModule();
        module.Configure(registrar);
        Provider = registrar.BuildServiceProvider();
        // Initialize is called on the type rather than an instance, so each host built later
        // replaces what an earlier one set. This is why the assembly runs its tests one at a time.
        DiContainer.Initialize(Provider);
        module.Startup(new InstanceResolver(Provider));
    }

    public InMemoryWarehouseData Data { get; } = new InMemoryWarehouseData();

    public IServiceProvider Provider { get; }

    public ICommandsMediator Commands => Provider.GetRequiredService<ICommandsMediator>();

    public IQueriesMediator Queries => Provider.GetRequiredService<IQueriesMediator>();
}
