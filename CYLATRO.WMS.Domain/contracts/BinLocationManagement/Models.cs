using CYLATRO.Data.Contracts.Keys;

namespace CYLATRO.WMS.Domain.Contracts.BinLocationManagement.Models;

/// <summary>
/// Whether a bin location can be used: active, switched off, or locked.
/// </summary>
public enum BinLocationStatus
{
    Active = 0,
    Inactive = 1,
    Locked = 2
}

/// <summary>
/// A stored bin location with its stock flags; a null stock flag means the stock state is unknown.
/// </summary>
public interface IBinLocationListItem
{
    WarenLagerPlatzKey BinLocationId { get; }

    WarenlagerKey WarehouseId { get; }

    string Name { get; }

    BinLocationStatus Status { get; }

    int Type { get; }

    int? Sort { get; }

    bool LockedForAvailableStock { get; }

    bool? HasAvailableStock { get; }

    bool? HasReservedStock { get; }

    bool IsInventoryManaged { get; }
}

public sealed class BinLocationStatusDto
{
    public BinLocationStatus Id { get; set; }

    public string Name { get; set; } = string.Empty;
}

public sealed class BinLocationTypeDto
{
    public int Id { get; set; }

    public string Name { get; set; } = string.Empty;
}
