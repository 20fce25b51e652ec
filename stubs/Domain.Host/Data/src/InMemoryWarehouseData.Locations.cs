// Stand-in for the WMS data layer, continued: warehouses, the kind (PlatzTyp) and capacity of bin locations, inventory counts,
// automatic-storage configurations and the WMS error log.
using CYLATRO.Data.Contracts.Keys;
using CYLATRO.Data.Contracts.TransferObjects.WMS;
using CYLATRO.Database;
using CYLATRO.Shared.Patterns.Maybe;
using CYLATRO.WMS.Domain.Contracts.Contexts;
using CYLATRO.WMS.Domain.Contracts.Domain.Entities;
using CYLATRO.WMS.Domain.Contracts.ErrorLog.Services;
using CYLATRO.WMS.Domain.Contracts.Inventory;
using CYLATRO.WMS.Domain.Contracts.Inventory.Operation.DataContainer;
using CYLATRO.WMS.Domain.Contracts.Warenlagerplatz;
using CYLATRO.WMS.Domain.Contracts.WMS;
using CYLATRO.WMS.Domain.Types.ErrorLog;
using CYLATRO.WMS.Domain.Types.Warenlagerplatz;

namespace CYLATRO.WMS.Domain.Data.InMemory;

/// <summary>The goods-receipt settings of a warehouse.</summary>
public sealed record WarehouseOptions(bool IsMhdActive = false, bool IsChargeActive = false, bool IsTeilmengenActive = false, bool UseScannerInGoodsReceipt = false,
    bool BookToDefaultReceivingBin = false, bool ShowOpenOrderQuantities = false, bool SortArticlesByBookingDate = false) : IWarehouseOptions;

public sealed record WarehouseRecord(int kWarenLager, string cName, WarehouseKind Kind, WarehouseOptions Options) : IWarenlagerEntity;

/// <summary>A bin location counted by an inventory (Inventur); the name is filled in when it is read.</summary>
public sealed record InventoryBinRecord(int kInventur, int kWarenLagerPlatz, string Name = "") : IInventurWarenlagerplatzEntity, IInventoryAutostoreBinEntity;

public sealed record BinLocationCapacity(int kWarenLagerPlatz, string Name, decimal Capacity, decimal Occupied) : IWarenlagerplatzWithCapacityEntity;

public sealed record AutomatikLagerConfigRecord(int kWarenLager, string Name) : IAutomatikLagerConfigEntity;

public sealed record ErrorLogRecord(int WarehouseKey, string Source, WmsErrorLogProzesse Prozess, string Method, WmsErrorLogTyp Typ, int Level, string Message, string Details, string StackTrace);

/// <summary>The process whose errors are logged for a warehouse and machine.</summary>
public sealed record ErrorLogControllerRecord(int WarehouseKey, string MachineName, WmsErrorLogProzesse Prozess);

public sealed partial class InMemoryWarehouseData : IWarenlagerPlatzRepository, IInventoryRepository, IAutomatikLagerConfigRepository, IWmsErrorLogService
{
    public WarehouseRecord FindWarehouse(int id) => Locked(() => Table<WarehouseRecord>().FirstOrDefault(w => w.kWarenLager == id));

    public WorkstationRecord FindWorkstation(string name) => Locked(() => Table<WorkstationRecord>().FirstOrDefault(w => SameText(w.Name, name)));

    private IEnumerable<InventoryBinRecord> InventoryBins(IEnumerable<int> inventoryKeys, int warehouseId) =>
        Table<InventoryBinRecord>()
            .Where(i => inventoryKeys.Contains(i.kInventur) && FindBinLocation(i.kWarenLagerPlatz)?.WarehouseId.kWarenlager == warehouseId)
            .Select(i => i with { Name = FindBinLocation(i.kWarenLagerPlatz).Name });

    /// <summary>The data set is one, so there is no session to change.</summary>
    public void ChangeDatabaseConnection(IDatabaseConnection databaseConnection)
    {
    }

    /// <summary>The repositories share the data set, which outlives any service that disposes them.</summary>
    public void Dispose()
    {
    }

    /// <summary>Places given as this data set's own records keep their warehouse and kind; others are stored by name.</summary>
    public Task CreateWarenlagerPlaetzeAsync(List<IWarenlagerplatzEntity> warenlagerplatzEntities)
    {
        foreach (IWarenlagerplatzEntity entity in warenlagerplatzEntities)
        {
            AddBinLocation(entity as BinLocationRecord ?? new BinLocationRecord { Name = entity.Name });
        }

        return Task.CompletedTask;
    }

    public Task<IReadOnlyList<IWarenlagerEntity>> GetWarenlagerAsync(WarehouseKind warehouseKind, CancellationToken cancellationToken) =>
        Task.FromResult<IReadOnlyList<IWarenlagerEntity>>(Locked(() => Table<WarehouseRecord>().Where(w => w.Kind == warehouseKind).ToList<IWarenlagerEntity>()));

    public Task<IReadOnlyList<IInventurWarenlagerplatzEntity>> LoadAllLagerPlaetzeByInventurenAsync(IList<int> inventurenKeys, int kWarenLager) =>
        Task.FromResult<IReadOnlyList<IInventurWarenlagerplatzEntity>>(Locked(() => InventoryBins(inventurenKeys, kWarenLager).ToList<IInventurWarenlagerplatzEntity>()));

    public Task<IReadOnlyCollection<IWarenlagerplatzEntity>> LoadAllLagerPlaetzeByTypeAsync(WarenlagerPlatzTyp platzTyp, int kWarenLager) =>
        Task.FromResult<IReadOnlyCollection<IWarenlagerplatzEntity>>(Locked(() =>
            _binLocations.Where(b => b.WarehouseId.kWarenlager == kWarenLager && b.PlatzTyp == platzTyp).ToList<IWarenlagerplatzEntity>()));

    /// <summary>Null when the warehouse has no place of that name; occupied is the stock on it.</summary>
    public Task<IWarenlagerplatzWithCapacityEntity> LoadWarenlagerPlatzCapacityAsync(string warenlagerPlatzName, int kWarenLager) =>
        Task.FromResult<IWarenlagerplatzWithCapacityEntity>(Locked(() =>
            _binLocations.Where(b => b.WarehouseId.kWarenlager == kWarenLager && SameText(b.Name, warenlagerPlatzName))
                .Select(b => new BinLocationCapacity(b.BinLocationId.kWarenLagerPlatz, b.Name, b.Capacity, StockOf(b.BinLocationId.kWarenLagerPlatz)))
                .FirstOrDefault()));

    /// <summary>False when the warehouse has no such place.</summary>
    public Task<bool> UpdateWarehouseLocationTypAsync(WarenlagerKey warehouseId, WarenLagerPlatzKey locationId, WarenlagerPlatzTyp platzTyp, May<bool> flag, CancellationToken cancellationToken)
    {
        lock (_lock)
        {
            BinLocationRecord bin = FindBinLocation(locationId.kWarenLagerPlatz);
            if (bin == null || bin.WarehouseId.kWarenlager != warehouseId.kWarenlager)
            {
                return Task.FromResult(false);
            }

            bin.PlatzTyp = platzTyp;
            bin.PlatzTypFlag = flag.HasValue ? flag.ForceGetValue() : bin.PlatzTypFlag;
            return Task.FromResult(true);
        }
    }

    /// <summary>The places of the inventory in the warehouse that belong to the automatic storage.</summary>
    public Task<IReadOnlyCollection<IInventoryAutostoreBinEntity>> LoadInventoryAutostoreBinsAsync(int inventoryKey, int warehouseKey, CancellationToken cancellationToken) =>
        Task.FromResult<IReadOnlyCollection<IInventoryAutostoreBinEntity>>(Locked(() => InventoryBins([inventoryKey], warehouseKey)
            .Where(i => FindBinLocation(i.kWarenLagerPlatz).PlatzTyp == WarenlagerPlatzTyp.Auto)
            .ToList<IInventoryAutostoreBinEntity>()));

    public Task<IReadOnlyCollection<IAutomatikLagerConfigEntity>> LoadAllConfigsAsync() =>
        Task.FromResult<IReadOnlyCollection<IAutomatikLagerConfigEntity>>(Locked(() => Table<AutomatikLagerConfigRecord>().ToList<IAutomatikLagerConfigEntity>()));

    // The WMS error log.

    /// <summary>The log is kept here for every warehouse, so a warehouse's log needs no loading.</summary>
    public Task InitAsync(int warehouseKey) => Task.CompletedTask;

    public void WriteErrorLog(string source, WmsErrorLogProzesse prozess, string method, WmsErrorLogTyp typ, int level, string message, string details, string stackTrace, int warehouseKey) =>
        Add(new ErrorLogRecord(warehouseKey, source, prozess, method, typ, level, message, details, stackTrace));

    public Task ActivateDefaultErrorLogControllerAsync(int warehouseKey, string machineName, WmsErrorLogProzesse prozess)
    {
        lock (_lock)
        {
            var controller = new ErrorLogControllerRecord(warehouseKey, machineName, prozess);
            if (!Table<ErrorLogControllerRecord>().Contains(controller))
            {
                Table<ErrorLogControllerRecord>().Add(controller);
            }
        }

        return Task.CompletedTask;
    }

    public Task RemoveDefaultErrorLogControllerAsync(int warehouseKey, string machineName, WmsErrorLogProzesse prozess)
    {
        lock (_lock)
        {
            Table<ErrorLogControllerRecord>().Remove(new ErrorLogControllerRecord(warehouseKey, machineName, prozess));
        }

        return Task.CompletedTask;
    }
}
