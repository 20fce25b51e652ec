// Stand-in for the WMS data layer: warehouses, bin locations, zones, SSCC settings, shipping boxes and pick lists kept in memory
// instead of a database; the partial files beside this one hold the other tables.
using CYLATRO.Data.Contracts.Keys;
using CYLATRO.Data.Contracts.TransferObjects.WMS;
using CYLATRO.WMS.Domain.Contracts.BinLocationOccupancy;
using CYLATRO.WMS.Domain.Contracts.BinLocationPickHeatmap;
using CYLATRO.WMS.Domain.Contracts.Domain.Entities;
using CYLATRO.WMS.Domain.Contracts.EmployeeLocationHistory;
using CYLATRO.WMS.Domain.Contracts.ErrorLog.Services;
using CYLATRO.WMS.Domain.Contracts.Inventory;
using CYLATRO.WMS.Domain.Contracts.Pickliste;
using CYLATRO.WMS.Domain.Contracts.Picklists;
using CYLATRO.WMS.Domain.Contracts.Returns;
using CYLATRO.WMS.Domain.Contracts.Shipment.OrderShipmentState;
using CYLATRO.WMS.Domain.Contracts.Shipment.PackageCompletion;
using CYLATRO.WMS.Domain.Contracts.Shipment.Packages;
using CYLATRO.WMS.Domain.Contracts.StockMovementHistory;
using CYLATRO.WMS.Domain.Contracts.StockQuery;
using CYLATRO.WMS.Domain.Contracts.Warenlagerplatz;
using CYLATRO.WMS.Domain.Contracts.WMS;
using CYLATRO.Wawi.Warenlagerverwaltung.Core.Contracts.ApplicationServices;
using CYLATRO.WMS.Domain.Types.Warenlagerplatz;
using CYLATRO.WMS.Domain.Contracts.BinLocationManagement;
using CYLATRO.WMS.Domain.Contracts.BinLocationManagement.Models;
using CYLATRO.WMS.Domain.Contracts.BinLocationManagement.Queries;
using CYLATRO.WMS.Domain.Contracts.Shipment.Freight;
using CYLATRO.WMS.Domain.Contracts.Shipment.Freight.Repositories;
using CYLATRO.WMS.Domain.Contracts.ShippingBox;
using CYLATRO.WMS.Domain.Contracts.Verpacken;
using CYLATRO.WMS.Domain.Contracts.WarehouseZone;
using CYLATRO.WMS.Domain.Contracts.WarehouseZone.Models;
using Microsoft.Extensions.DependencyInjection;

namespace CYLATRO.WMS.Domain.Data.InMemory;

public sealed class BinLocationRecord : IBinLocationListItem, IWarenlagerplatzEntity
{
    public WarenLagerPlatzKey BinLocationId { get; set; } = new WarenLagerPlatzKey();

    public WarenlagerKey WarehouseId { get; set; } = new WarenlagerKey();

    public string Name { get; set; } = string.Empty;

    public BinLocationStatus Status { get; set; }

    public int Type { get; set; }

    public int? Sort { get; set; }

    public bool LockedForAvailableStock { get; set; }

    public bool? HasAvailableStock { get; set; } = false;

    public bool? HasReservedStock { get; set; } = false;

    public bool IsInventoryManaged { get; set; }

    /// <summary>What the place serves for (automatic storage, port ...), besides its type of <see cref="Type"/>.</summary>
    public WarenlagerPlatzTyp PlatzTyp { get; set; }

    /// <summary>The flag given with the last change of <see cref="PlatzTyp"/>; null while none was given.</summary>
    public bool? PlatzTypFlag { get; set; }

    public decimal Capacity { get; set; }

    int IWarenlagerplatzEntity.kWarenLagerPlatz => BinLocationId.kWarenLagerPlatz;
}

public sealed class ZoneRecord : IWarehouseZoneListItem
{
    public WarenLagerBereichKey ZoneId { get; set; } = new WarenLagerBereichKey();

    public WarenlagerKey WarehouseId { get; set; } = new WarenlagerKey();

    public string Code { get; set; } = string.Empty;

    public string Description { get; set; } = string.Empty;

    public int ZoneType { get; set; }
}

public sealed class ZoneBinLocationRecord : IZoneBinLocationItem
{
    public WarenLagerBereichKey ZoneId { get; set; } = new WarenLagerBereichKey();

    public WarenLagerPlatzKey BinLocationId { get; set; } = new WarenLagerPlatzKey();

    public string Name { get; set; } = string.Empty;
}

public sealed class SsccNumberConfiguration : ISsccNumberConfiguration
{
    public bool IsValid { get; set; }

    public int ExtensionDigit { get; set; }

    public string GlnBaseNumber { get; set; } = string.Empty;
}

/// <summary>
/// The warehouses, bin locations, zones, SSCC settings, shipping boxes and pick lists of a host without a database. Names and codes
/// compare without regard to case, as the database does.
/// </summary>
public sealed partial class InMemoryWarehouseData :
    IBinLocationRepository,
    IBinLocationQueryRepository,
    IWarehouseZoneCommandRepository,
    IWarehouseZoneQueryRepository,
    ILoadSsccNumberRepository
{
    private readonly object _lock = new object();
    private readonly Dictionary<Type, object> _tables = new Dictionary<Type, object>();
    private readonly List<BinLocationRecord> _binLocations = new List<BinLocationRecord>();
    private readonly Dictionary<int, string> _binLocationTypes = new Dictionary<int, string>();
    private readonly List<ZoneRecord> _zones = new List<ZoneRecord>();
    private readonly Dictionary<int, string> _zoneTypes = new Dictionary<int, string>();
    private readonly List<(int ZoneId, int BinLocationId)> _zoneBinLocations = new List<(int, int)>();
    private readonly Dictionary<(int Company, int Warehouse), SsccNumberConfiguration> _ssccConfigurations = new Dictionary<(int, int), SsccNumberConfiguration>();
    private int _lastBinLocationId;
    private int _lastZoneId;

    public void AddWarehouse(int warehouseId, string name = "", WarehouseKind kind = WarehouseKind.Wms, WarehouseOptions options = null) =>
        Add(new WarehouseRecord(warehouseId, name, kind, options ?? new WarehouseOptions()));

    /// <summary>Stores a row of the other tables (stock, movements, orders, packages ...): each row type is a table.</summary>
    public void Add<T>(T row)
    {
        lock (_lock)
        {
            Table<T>().Add(row);
        }
    }

    private List<T> Table<T>() => (List<T>)(_tables.TryGetValue(typeof(T), out object table) ? table : _tables[typeof(T)] = new List<T>());

    private T Locked<T>(Func<T> read)
    {
        lock (_lock)
        {
            return read();
        }
    }

    public void AddBinLocationType(int typeId, string name)
    {
        lock (_lock)
        {
            _binLocationTypes[typeId] = name;
        }
    }

    public void AddZoneType(int typeId, string name)
    {
        lock (_lock)
        {
            _zoneTypes[typeId] = name;
        }
    }

    /// <summary>Stores a bin location as it is; a new one (id 0) gets the next id that no bin location has.</summary>
    public BinLocationRecord AddBinLocation(BinLocationRecord binLocation)
    {
        lock (_lock)
        {
            if (binLocation.BinLocationId.IsNew())
            {
                while (FindBinLocation(++_lastBinLocationId) != null)
                {
                }

                binLocation.BinLocationId = new WarenLagerPlatzKey(_lastBinLocationId);
            }

            _binLocations.Add(binLocation);
            return binLocation;
        }
    }

    public void SetSsccNumberConfiguration(int companyId, int warehouseId, SsccNumberConfiguration configuration)
    {
        lock (_lock)
        {
            _ssccConfigurations[(companyId, warehouseId)] = configuration;
        }
    }

    public IReadOnlyList<BinLocationRecord> BinLocations
    {
        get
        {
            lock (_lock)
            {
                return _binLocations.ToList();
            }
        }
    }

    public IReadOnlyList<ZoneRecord> Zones
    {
        get
        {
            lock (_lock)
            {
                return _zones.ToList();
            }
        }
    }

    private BinLocationRecord? FindBinLocation(int id) => _binLocations.FirstOrDefault(b => b.BinLocationId.kWarenLagerPlatz == id);

    private ZoneRecord? FindZone(int id) => _zones.FirstOrDefault(z => z.ZoneId.kWarenLagerBereich == id);

    private static bool SameText(string left, string right) => string.Equals(left, right, StringComparison.OrdinalIgnoreCase);

    // Bin locations, write side.

    public Task<int> CreateAsync(BinLocationDto binLocation, CancellationToken cancellationToken)
    {
        BinLocationRecord record = AddBinLocation(new BinLocationRecord
        {
            WarehouseId = new WarenlagerKey(binLocation.WarehouseId),
            Name = binLocation.Name,
            Status = binLocation.Status,
            Type = binLocation.Type,
            Sort = binLocation.Sort,
            LockedForAvailableStock = binLocation.LockedForAvailableStock
        });
        return Task.FromResult(record.BinLocationId.kWarenLagerPlatz);
    }

    public Task SaveAsync(BinLocationDto binLocation, CancellationToken cancellationToken)
    {
        lock (_lock)
        {
            BinLocationRecord record = FindBinLocation(binLocation.Id) ?? throw new InvalidOperationException($"Bin location {binLocation.Id} does not exist.");
            record.Name = binLocation.Name;
            record.Status = binLocation.Status;
            record.Type = binLocation.Type;
            record.Sort = binLocation.Sort;
            record.LockedForAvailableStock = binLocation.LockedForAvailableStock;
        }

        return Task.CompletedTask;
    }

    public Task DeleteAsync(WarenLagerPlatzKey binLocationId, CancellationToken cancellationToken)
    {
        lock (_lock)
        {
            _binLocations.RemoveAll(b => b.BinLocationId.kWarenLagerPlatz == binLocationId.kWarenLagerPlatz);
            _zoneBinLocations.RemoveAll(z => z.BinLocationId == binLocationId.kWarenLagerPlatz);
        }

        return Task.CompletedTask;
    }

    // Bin locations, read side.

    public IBinLocationListItem? GetBinLocationById(WarenLagerPlatzKey binLocationId)
    {
        lock (_lock)
        {
            return FindBinLocation(binLocationId.kWarenLagerPlatz);
        }
    }

    public IQueryable<BinLocationStatusDto>? GetBinLocationStatuses(GetBinLocationStatusesQuery query)
    {
        return Enum.GetValues<BinLocationStatus>()
            .Select(status => new BinLocationStatusDto { Id = status, Name = status.ToString() })
            .AsQueryable();
    }

    public IQueryable<BinLocationTypeDto>? GetBinLocationTypes(GetBinLocationTypesQuery query)
    {
        lock (_lock)
        {
            return _binLocationTypes.Select(t => new BinLocationTypeDto { Id = t.Key, Name = t.Value }).ToList().AsQueryable();
        }
    }

    public bool IsNameInUse(WarenlagerKey warehouseId, string name, WarenLagerPlatzKey? excludeBinLocationId)
    {
        lock (_lock)
        {
            return _binLocations.Any(b => b.WarehouseId.kWarenlager == warehouseId.kWarenlager
                                          && SameText(b.Name, name)
                                          && (excludeBinLocationId == null || b.BinLocationId.kWarenLagerPlatz != excludeBinLocationId.kWarenLagerPlatz));
        }
    }

    public IQueryable<IBinLocationListItem>? QueryBinLocations(QueryBinLocationsQuery query)
    {
        lock (_lock)
        {
            return _binLocations
                .Where(b => query.WarehouseId == null || b.WarehouseId.kWarenlager == query.WarehouseId.kWarenlager)
                .Cast<IBinLocationListItem>()
                .ToList()
                .AsQueryable();
        }
    }

    // Zones, write side.

    public Task<bool> WarehouseExistsAsync(WarenlagerKey warehouseId, CancellationToken cancellationToken)
    {
        lock (_lock)
        {
            return Task.FromResult(Table<WarehouseRecord>().Any(w => w.kWarenLager == warehouseId.kWarenlager));
        }
    }

    public Task<bool> CodeExistsAsync(WarenlagerKey warehouseId, string code, WarenLagerBereichKey? excludeZoneId, CancellationToken cancellationToken)
    {
        lock (_lock)
        {
            return Task.FromResult(_zones.Any(z => z.WarehouseId.kWarenlager == warehouseId.kWarenlager
                                                   && SameText(z.Code, code)
                                                   && (excludeZoneId == null || z.ZoneId.kWarenLagerBereich != excludeZoneId.kWarenLagerBereich)));
        }
    }

    public Task<WarenLagerBereichKey> AddAsync(WarehouseZoneDto zone, CancellationToken cancellationToken)
    {
        lock (_lock)
        {
            var record = new ZoneRecord
            {
                ZoneId = new WarenLagerBereichKey(++_lastZoneId),
                WarehouseId = new WarenlagerKey(zone.WarehouseId.kWarenlager),
                Code = zone.Code,
                Description = zone.Description,
                ZoneType = zone.ZoneType
            };
            _zones.Add(record);
            return Task.FromResult(new WarenLagerBereichKey(record.ZoneId.kWarenLagerBereich));
        }
    }

    public Task SaveAsync(WarehouseZoneDto zone, CancellationToken cancellationToken)
    {
        lock (_lock)
        {
            ZoneRecord record = FindZone(zone.Id.kWarenLagerBereich) ?? throw new InvalidOperationException($"Zone {zone.Id.kWarenLagerBereich} does not exist.");
            record.Code = zone.Code;
            record.Description = zone.Description;
            record.ZoneType = zone.ZoneType;
        }

        return Task.CompletedTask;
    }

    public Task DeleteAsync(WarenLagerBereichKey zoneId, CancellationToken cancellationToken)
    {
        lock (_lock)
        {
            _zones.RemoveAll(z => z.ZoneId.kWarenLagerBereich == zoneId.kWarenLagerBereich);
            _zoneBinLocations.RemoveAll(z => z.ZoneId == zoneId.kWarenLagerBereich);
        }

        return Task.CompletedTask;
    }

    public Task AddBinLocationsAsync(WarenLagerBereichKey zoneId, IReadOnlyList<WarenLagerPlatzKey> binLocationIds, CancellationToken cancellationToken)
    {
        lock (_lock)
        {
            foreach (WarenLagerPlatzKey binLocationId in binLocationIds)
            {
                if (!_zoneBinLocations.Contains((zoneId.kWarenLagerBereich, binLocationId.kWarenLagerPlatz)))
                {
                    _zoneBinLocations.Add((zoneId.kWarenLagerBereich, binLocationId.kWarenLagerPlatz));
                }
            }
        }

        return Task.CompletedTask;
    }

    public Task RemoveBinLocationsAsync(WarenLagerBereichKey zoneId, IReadOnlyList<WarenLagerPlatzKey> binLocationIds, CancellationToken cancellationToken)
    {
        lock (_lock)
        {
            foreach (WarenLagerPlatzKey binLocationId in binLocationIds)
            {
                _zoneBinLocations.Remove((zoneId.kWarenLagerBereich, binLocationId.kWarenLagerPlatz));
            }
        }

        return Task.CompletedTask;
    }

    // Zones, read side.

    public IWarehouseZoneListItem? GetZoneById(WarenLagerBereichKey zoneId)
    {
        lock (_lock)
        {
            return FindZone(zoneId.kWarenLagerBereich);
        }
    }

    public IQueryable<ZoneTypeDto> GetZoneTypes()
    {
        lock (_lock)
        {
            return _zoneTypes.Select(t => new ZoneTypeDto { Id = t.Key, Name = t.Value }).ToList().AsQueryable();
        }
    }

    public IQueryable<IWarehouseZoneListItem> QueryWarehouseZones(WarenlagerKey warehouseId)
    {
        lock (_lock)
        {
            return _zones.Where(z => z.WarehouseId.kWarenlager == warehouseId.kWarenlager).Cast<IWarehouseZoneListItem>().ToList().AsQueryable();
        }
    }

    public IQueryable<IZoneBinLocationItem> QueryZoneBinLocations(WarenLagerBereichKey zoneId)
    {
        lock (_lock)
        {
            return _zoneBinLocations
                .Where(z => z.ZoneId == zoneId.kWarenLagerBereich)
                .Select(z => (IZoneBinLocationItem)new ZoneBinLocationRecord
                {
                    ZoneId = new WarenLagerBereichKey(z.ZoneId),
                    BinLocationId = new WarenLagerPlatzKey(z.BinLocationId),
                    Name = FindBinLocation(z.BinLocationId)?.Name ?? string.Empty
                })
                .ToList()
                .AsQueryable();
        }
    }

    // SSCC settings.

    public Task<ISsccNumberConfiguration> LoadSsccNumberConfigurationAsync(FirmaKey firmaKey, WarenlagerKey warenlagerKey)
    {
        lock (_lock)
        {
            ISsccNumberConfiguration configuration = _ssccConfigurations.TryGetValue((firmaKey.kFirma, warenlagerKey.kWarenlager), out SsccNumberConfiguration found)
                ? found
                : new SsccNumberConfiguration { IsValid = false };
            return Task.FromResult(configuration);
        }
    }
}

public static class InMemoryDataLayer
{
    /// <summary>Registers the in-memory repositories, all served by the one given data set.</summary>
    public static IServiceCollection AddInMemoryDataLayer(this IServiceCollection services, InMemoryWarehouseData data)
    {
        services.AddSingleton(data);
        services.AddSingleton<IBinLocationRepository>(data);
        services.AddSingleton<IBinLocationQueryRepository>(data);
        services.AddSingleton<IWarehouseZoneCommandRepository>(data);
        services.AddSingleton<IWarehouseZoneQueryRepository>(data);
        services.AddSingleton<ILoadSsccNumberRepository>(data);
        services.AddSingleton<IShippingBoxRepository>(data);
        services.AddSingleton<IShippingBoxQueryRepository>(data);
        services.AddSingleton<IBoxenRepository>(data);
        services.AddSingleton<IBinLocationOccupancyQueryRepository>(data);
        services.AddSingleton<IBinLocationPickHeatmapQueryRepository>(data);
        services.AddSingleton<CYLATRO.WMS.Domain.Contracts.BinLocationSelection.IBinLocationSelectionRepository>(data);
        services.AddSingleton<IStockQueryRepository>(data);
        services.AddSingleton<IStockMovementHistoryQueryRepository>(data);
        services.AddSingleton<IArtikelRepository>(data);
        services.AddSingleton<IEmployeeLocationQueryRepository>(data);
        services.AddSingleton<IPicklistQueryRepository>(data);
        services.AddSingleton<IPicklisteRepository>(data);
        services.AddSingleton<IWarenlagerPlatzRepository>(data);
        services.AddSingleton<IAutomatikLagerConfigRepository>(data);
        services.AddSingleton<IInventoryRepository>(data);
        services.AddSingleton<IWmsErrorLogService>(data);
        services.AddSingleton<IReadPackageCompletionRepository>(data);
        services.AddSingleton<IWritePackageCompletionRepository>(data);
        services.AddSingleton<IOrderShipmentStateRepository>(data);
        services.AddSingleton<IPackageIdRepository>(data);
        services.AddSingleton<IPackageDimensionRepository>(data);
        services.AddSingleton<IConfigRepository>(data);
        services.AddSingleton<IReturnStatusRepository>(data);

        // Inventory bookings change the stock kept here.
        services.AddSingleton<IStockBookingService>(new StockBookingService(data.Book));
        return services;
    }
}
