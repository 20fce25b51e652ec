// Stand-in for the host's stock booking (CYLATRO.Wawi.Warenlagerverwaltung): inventory vouchers are kept in memory; a booked
// voucher is handed to whoever keeps the stock.
using CYLATRO.Data.Contracts.Keys;

namespace CYLATRO.Wawi.Warenlagerverwaltung.Core.Contracts.ApplicationServices;

public interface IStockBookingService
{
    IInventoryVoucherBuilder CreateInventoryBuilderForBins(WarenlagerKey warehouseKey);
}

/// <summary>Describes an inventory count before it is saved.</summary>
public interface IInventoryVoucherBuilder
{
    IInventoryVoucherBuilder ForBins(WarenLagerPlatzKey[] binKeys);

    IInventoryVoucherBuilder IsNullInventory(bool isNullInventory);

    IInventoryVoucherBuilder ForceNull();

    IInventoryVoucherBuilder WithCurrentUser();

    IInventoryVoucherBuilder WithDate(DateTime date);

    IInventoryVoucherBuilder WithComment(string comment);

    Task<IInventoryVoucher> SaveAsync();
}

/// <summary>A saved inventory count; booking it changes the stock.</summary>
public interface IInventoryVoucher
{
    Task<bool> BookAsync(Action<string> progress);
}

public class StockBookingService : IStockBookingService
{
    private readonly Action<InventoryVoucher> _book;

    /// <summary>Booking a voucher hands it to <paramref name="book"/>, which changes the stock where it is kept.</summary>
    public StockBookingService(Action<InventoryVoucher> book = null)
    {
        _book = book;
    }

    public List<InventoryVoucher> Vouchers { get; } = new();

    internal void Book(InventoryVoucher voucher) => _book?.Invoke(voucher);

    public IInventoryVoucherBuilder CreateInventoryBuilderForBins(WarenlagerKey warehouseKey) => new InventoryVoucher(this, warehouseKey);
}

public class InventoryVoucher : IInventoryVoucherBuilder, IInventoryVoucher
{
    private readonly StockBookingService _service;

    internal InventoryVoucher(StockBookingService service, WarenlagerKey warehouseKey)
    {
        _service = service;
        WarehouseKey = warehouseKey;
    }

    public WarenlagerKey WarehouseKey { get; }

    public WarenLagerPlatzKey[] BinKeys { get; private set; } = Array.Empty<WarenLagerPlatzKey>();

    public bool NullInventory { get; private set; }

    public bool NullForced { get; private set; }

    public bool ByCurrentUser { get; private set; }

    public DateTime Date { get; private set; }

    public string Comment { get; private set; } = string.Empty;

    public bool Booked { get; private set; }

    public IInventoryVoucherBuilder ForBins(WarenLagerPlatzKey[] binKeys)
    {
        BinKeys = binKeys;
        return this;
    }

    public IInventoryVoucherBuilder IsNullInventory(bool isNullInventory)
    {
        NullInventory = isNullInventory;
        return this;
    }

    public IInventoryVoucherBuilder ForceNull()
    {
        NullForced = true;
        return this;
    }

    public IInventoryVoucherBuilder WithCurrentUser()
    {
        ByCurrentUser = true;
        return this;
    }

    public IInventoryVoucherBuilder WithDate(DateTime date)
    {
        Date = date;
        return this;
    }

    public IInventoryVoucherBuilder WithComment(string comment)
    {
        Comment = comment;
        return this;
    }

    public Task<IInventoryVoucher> SaveAsync()
    {
        lock (_service.Vouchers)
        {
            _service.Vouchers.Add(this);
        }

        return Task.FromResult<IInventoryVoucher>(this);
    }

    public Task<bool> BookAsync(Action<string> progress)
    {
        _service.Book(this);
        Booked = true;
        progress?.Invoke("booked");
        return Task.FromResult(true);
    }
}
