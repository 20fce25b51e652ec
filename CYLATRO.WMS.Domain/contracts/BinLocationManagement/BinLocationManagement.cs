using CYLATRO.Data.Contracts.Keys;
using CYLATRO.WMS.Domain.Contracts.BinLocationManagement.Models;
using CYLATRO.WMS.Domain.Contracts.BinLocationManagement.Queries;

namespace CYLATRO.WMS.Domain.Contracts.BinLocationManagement;

/// <summary>
/// A bin location as it is written to storage.
/// </summary>
public sealed class BinLocationDto
{
    public int Id { get; set; }

    public int WarehouseId { get; set; }

    public string Name { get; set; } = string.Empty;

    public BinLocationStatus Status { get; set; }

    public int Type { get; set; }

    public int? Sort { get; set; }

    public bool LockedForAvailableStock { get; set; }
}

/// <summary>
/// Write side of bin location management.
/// </summary>
public interface IBinLocationRepository
{
    /// <summary>Stores a new bin location and returns its id.</summary>
    Task<int> CreateAsync(BinLocationDto binLocation, CancellationToken cancellationToken);

    Task SaveAsync(BinLocationDto binLocation, CancellationToken cancellationToken);

    Task DeleteAsync(WarenLagerPlatzKey binLocationId, CancellationToken cancellationToken);
}

/// <summary>
/// Read side of bin location management.
/// </summary>
public interface IBinLocationQueryRepository
{
    /// <summary>Returns the bin location, or null when none has the id.</summary>
    IBinLocationListItem? GetBinLocationById(WarenLagerPlatzKey binLocationId);

    IQueryable<BinLocationStatusDto>? GetBinLocationStatuses(GetBinLocationStatusesQuery query);

    IQueryable<BinLocationTypeDto>? GetBinLocationTypes(GetBinLocationTypesQuery query);

    /// <summary>
    /// True when another bin location of the warehouse has the name; the excluded id (if any) does not
    /// count.
    /// </summary>
    bool IsNameInUse(WarenlagerKey warehouseId, string name, WarenLagerPlatzKey? excludeBinLocationId);

    IQueryable<IBinLocationListItem>? QueryBinLocations(QueryBinLocationsQuery query);
}
