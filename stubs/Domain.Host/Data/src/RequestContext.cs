// Stand-in for the host's request contexts: the warehouse, user and workstation a request comes from. They implement 003's own
// interfaces, so they live beside the data layer (Domain.Host is built before 003); warehouse and workstation are read from it.
using CYLATRO.WMS.Domain.Contracts.Contexts;
using CYLATRO.WMS.Domain.Types.Warenlagerplatz;
using Microsoft.Extensions.DependencyInjection;

namespace CYLATRO.WMS.Domain.Data.InMemory;

/// <summary>A workstation with its receiving bins and the port of the automatic storage it serves.</summary>
public sealed record WorkstationRecord(string Name, int? CurrentReceivingBinId = null, int? LocalReceivingBinId = null, int? AutostorePortId = null);

public sealed class RequestContext(InMemoryWarehouseData data, int warehouseId, int userId, string userName, string workstation)
    : IWarehouseContext, IUserContext, IWorkstationContext
{
    private WarehouseRecord Warehouse => data.FindWarehouse(warehouseId);

    private WorkstationRecord Workstation => data.FindWorkstation(workstation) ?? new WorkstationRecord(workstation);

    public int WarehouseId => warehouseId;

    public bool IsStandardWarehouse => Warehouse?.Kind == WarehouseKind.Standard;

    public bool IsWmsWarehouse => Warehouse?.Kind == WarehouseKind.Wms;

    public IWarehouseOptions Options => Warehouse?.Options ?? new WarehouseOptions();

    public int UserId => userId;

    public string UserName => userName;

    public int? CurrentReceivingBinId => Workstation.CurrentReceivingBinId;

    public string CurrentReceivingBinName => data.BinLocations.FirstOrDefault(b => b.BinLocationId.kWarenLagerPlatz == CurrentReceivingBinId)?.Name ?? string.Empty;

    public int? LocalReceivingBinId => Workstation.LocalReceivingBinId;

    public int? AutostorePortId => Workstation.AutostorePortId;
}

public static class RequestContextRegistration
{
    /// <summary>Registers the context every request of this host runs in.</summary>
    public static IServiceCollection AddRequestContext(this IServiceCollection services, RequestContext context)
    {
        services.AddSingleton<IWarehouseContext>(context);
        services.AddSingleton<IUserContext>(context);
        services.AddSingleton<IWorkstationContext>(context);
        return services;
    }
}
