// Stand-in for the WMS data layer, continued: shipping boxes and the pick lists a box scan finds.
using CYLATRO.Data.Contracts.Keys;
using CYLATRO.WMS.Domain.Contracts.ShippingBox;
using CYLATRO.WMS.Domain.Contracts.ShippingBox.Models;
using CYLATRO.WMS.Domain.Contracts.Verpacken;
using CYLATRO.WMS.Domain.Model;

namespace CYLATRO.WMS.Domain.Data.InMemory;

public sealed class ShippingBoxRecord : IShippingBoxListItem
{
    public LhmKey ShippingBoxId { get; set; } = new LhmKey();

    public WarenlagerKey WarehouseId { get; set; } = new WarenlagerKey();

    public string DisplayId { get; set; } = string.Empty;

    public LHMTypKey TypeId { get; set; } = new LHMTypKey();

    public WarenLagerPlatzKey BinLocationId { get; set; } = new WarenLagerPlatzKey();

    public IReadOnlyDictionary<string, string> Attributes { get; set; } = new Dictionary<string, string>();
}

public sealed class ShippingBoxTypeRecord : IShippingBoxTypeItem
{
    public LHMTypKey TypeId { get; set; } = new LHMTypKey();

    public string Name { get; set; } = string.Empty;
}

/// <summary>A pick list: a box scan finds it by its number or by the picking trolley it is on.</summary>
public sealed class PicklistRecord : IPicklisteScanItem
{
    public int kPickliste { get; set; }

    public string cPicklisteNr { get; set; } = string.Empty;

    public int kAuftrag { get; set; }

    public int AnzahlAuftraege { get; set; }

    public int WarehouseId { get; set; }

    public string PickingTrolley { get; set; } = string.Empty;

    public int TemplateId { get; set; }

    public int Status { get; set; }
}

public sealed partial class InMemoryWarehouseData : IShippingBoxRepository, IShippingBoxQueryRepository, IBoxenRepository
{
    private readonly List<ShippingBoxRecord> _shippingBoxes = new List<ShippingBoxRecord>();
    private readonly List<ShippingBoxTypeRecord> _shippingBoxTypes = new List<ShippingBoxTypeRecord>();
    private readonly List<PicklistRecord> _picklists = new List<PicklistRecord>();
    private int _lastShippingBoxId;

    public void AddShippingBoxType(int typeId, string name)
    {
        lock (_lock)
        {
            _shippingBoxTypes.Add(new ShippingBoxTypeRecord { TypeId = new LHMTypKey(typeId), Name = name });
        }
    }

    public void AddPicklist(PicklistRecord picklist)
    {
        lock (_lock)
        {
            _picklists.Add(picklist);
        }
    }

    public IReadOnlyList<ShippingBoxRecord> ShippingBoxes
    {
        get
        {
            lock (_lock)
            {
                return _shippingBoxes.ToList();
            }
        }
    }

    private ShippingBoxRecord? FindShippingBox(int id) => _shippingBoxes.FirstOrDefault(b => b.ShippingBoxId.kLhm == id);

    // Shipping boxes, write side.

    public Task<Result<ShippingBoxDto>> GetByIdAsync(LhmKey shippingBoxId, CancellationToken cancellationToken)
    {
        lock (_lock)
        {
            ShippingBoxRecord? record = FindShippingBox(shippingBoxId.kLhm);
            return Task.FromResult(record == null
                ? Result<ShippingBoxDto>.Failure("SHIPPING_BOX_NOT_FOUND", $"Shipping box {shippingBoxId.kLhm} does not exist.")
                : Result<ShippingBoxDto>.Success(new ShippingBoxDto
                {
                    Id = new LhmKey(record.ShippingBoxId.kLhm),
                    WarehouseId = new WarenlagerKey(record.WarehouseId.kWarenlager),
                    DisplayId = record.DisplayId,
                    TypeId = record.TypeId.kLHMTyp,
                    BinLocationId = new WarenLagerPlatzKey(record.BinLocationId.kWarenLagerPlatz),
                    Attributes = record.Attributes
                }));
        }
    }

    public Task<bool> DisplayIdExistsAsync(WarenlagerKey warehouseId, string displayId, LhmKey? excludeShippingBoxId, CancellationToken cancellationToken)
    {
        lock (_lock)
        {
            return Task.FromResult(_shippingBoxes.Any(b => b.WarehouseId.kWarenlager == warehouseId.kWarenlager
                                                           && SameText(b.DisplayId, displayId)
                                                           && (excludeShippingBoxId == null || b.ShippingBoxId.kLhm != excludeShippingBoxId.kLhm)));
        }
    }

    public Task<bool> TypeExistsAsync(LHMTypKey typeId, CancellationToken cancellationToken)
    {
        lock (_lock)
        {
            return Task.FromResult(_shippingBoxTypes.Any(t => t.TypeId.kLHMTyp == typeId.kLHMTyp));
        }
    }

    public Task<LhmKey> AddAsync(ShippingBoxDto shippingBox, CancellationToken cancellationToken)
    {
        lock (_lock)
        {
            var record = new ShippingBoxRecord { ShippingBoxId = new LhmKey(++_lastShippingBoxId) };
            CopyTo(shippingBox, record);
            _shippingBoxes.Add(record);
            return Task.FromResult(new LhmKey(record.ShippingBoxId.kLhm));
        }
    }

    public Task SaveAsync(ShippingBoxDto shippingBox, CancellationToken cancellationToken)
    {
        lock (_lock)
        {
            ShippingBoxRecord record = FindShippingBox(shippingBox.Id.kLhm) ?? throw new InvalidOperationException($"Shipping box {shippingBox.Id.kLhm} does not exist.");
            CopyTo(shippingBox, record);
        }

        return Task.CompletedTask;
    }

    public Task DeleteAsync(LhmKey shippingBoxId, CancellationToken cancellationToken)
    {
        lock (_lock)
        {
            _shippingBoxes.RemoveAll(b => b.ShippingBoxId.kLhm == shippingBoxId.kLhm);
        }

        return Task.CompletedTask;
    }

    private static void CopyTo(ShippingBoxDto shippingBox, ShippingBoxRecord record)
    {
        record.WarehouseId = new WarenlagerKey(shippingBox.WarehouseId.kWarenlager);
        record.DisplayId = shippingBox.DisplayId;
        record.TypeId = new LHMTypKey(shippingBox.TypeId);
        record.BinLocationId = new WarenLagerPlatzKey(shippingBox.BinLocationId.kWarenLagerPlatz);
        record.Attributes = new Dictionary<string, string>(shippingBox.Attributes);
    }

    // Shipping boxes, read side.

    public IQueryable<IShippingBoxListItem> QueryShippingBoxes(WarenlagerKey warehouseId)
    {
        lock (_lock)
        {
            return _shippingBoxes.Where(b => b.WarehouseId.kWarenlager == warehouseId.kWarenlager).Cast<IShippingBoxListItem>().ToList().AsQueryable();
        }
    }

    public IQueryable<IShippingBoxTypeItem> QueryShippingBoxTypes()
    {
        lock (_lock)
        {
            return _shippingBoxTypes.Cast<IShippingBoxTypeItem>().ToList().AsQueryable();
        }
    }

    // Pick lists found by a box scan. The lists carry no status or user here, so those arguments
    // narrow nothing.

    public Task<PicklisteKey> FindPicklisteByNrAsync(string picklisteNr, CancellationToken cancellationToken)
    {
        lock (_lock)
        {
            PicklistRecord? picklist = _picklists.FirstOrDefault(p => SameText(p.cPicklisteNr, picklisteNr));
            return picklist == null
                ? throw new NoPicklisteForNrException(picklisteNr)
                : Task.FromResult(new PicklisteKey(picklist.kPickliste));
        }
    }

    public Task<PicklisteKey> FindPicklisteByPickingTrolleyNameAsync(string pickingTrolleyName, CancellationToken cancellationToken)
    {
        lock (_lock)
        {
            PicklistRecord? picklist = _picklists.FirstOrDefault(p => SameText(p.PickingTrolley, pickingTrolleyName));
            return picklist == null
                ? throw new NoPicklistForScanInputException(pickingTrolleyName)
                : Task.FromResult(new PicklisteKey(picklist.kPickliste));
        }
    }

    public Task<IReadOnlyList<IPicklisteScanItem>> GetPicklisteByStatusForBenutzerAsync(string eingabe, int kWarenLager, bool isAdmin, int kBenutzer, CancellationToken cancellationToken)
    {
        lock (_lock)
        {
            return Task.FromResult<IReadOnlyList<IPicklisteScanItem>>(_picklists.Where(p => p.WarehouseId == kWarenLager && SameText(p.cPicklisteNr, eingabe)).ToList());
        }
    }

    public Task<IReadOnlyList<IPicklisteScanItem>> GetPicklisteByPickingTrolleyIdAsync(string eingabe, int kWarenLager, bool isAdmin, int kBenutzer, CancellationToken cancellationToken)
    {
        lock (_lock)
        {
            return Task.FromResult<IReadOnlyList<IPicklisteScanItem>>(_picklists.Where(p => p.WarehouseId == kWarenLager && SameText(p.PickingTrolley, eingabe)).ToList());
        }
    }
}
