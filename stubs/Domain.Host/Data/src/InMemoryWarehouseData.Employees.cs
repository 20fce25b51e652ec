// Stand-in for the WMS data layer, continued: where employees were seen in a warehouse, doing what.
using CYLATRO.Data.Contracts.Keys;
using CYLATRO.WMS.Domain.Contracts.EmployeeLocationHistory;
using CYLATRO.WMS.Domain.Contracts.EmployeeLocationHistory.Models;

namespace CYLATRO.WMS.Domain.Data.InMemory;

public sealed record EmployeeLocationRecord(int UserId, string UserName, int WarehouseId, WarenLagerPlatzKey BinLocationId, int ActivityTypeId, DateTime Time) : IEmployeeLocationItem;

public sealed partial class InMemoryWarehouseData : IEmployeeLocationQueryRepository
{
    /// <summary>The latest entry of each employee in the warehouse.</summary>
    private IEnumerable<EmployeeLocationRecord> LastLocations(int warehouseId) => Table<EmployeeLocationRecord>()
        .Where(e => e.WarehouseId == warehouseId)
        .GroupBy(e => e.UserId)
        .Select(g => g.MaxBy(e => e.Time))
        .OrderBy(e => e.UserId);

    public IQueryable<ActivityTypeDto> GetActivityTypes() => Locked(() => Table<ActivityTypeDto>().ToList().AsQueryable());

    public Task<IQueryable<IEmployeeLocationItem>> QueryEmployeeLocationAsync(int warehouseId, int userId, CancellationToken cancellationToken) =>
        Task.FromResult(Locked(() => LastLocations(warehouseId).Where(e => e.UserId == userId).ToList<IEmployeeLocationItem>() is { Count: > 0 } found ? found.AsQueryable() : null));

    /// <summary>Without activity types (none or an empty list), every employee's latest entry.</summary>
    public Task<IQueryable<IEmployeeLocationItem>> QueryEmployeeLocationsAsync(int warehouseId, IReadOnlyList<int> activityTypeIds, CancellationToken cancellationToken) =>
        Task.FromResult(Locked(() => LastLocations(warehouseId)
            .Where(e => activityTypeIds == null || activityTypeIds.Count == 0 || activityTypeIds.Contains(e.ActivityTypeId))
            .ToList<IEmployeeLocationItem>()
            .AsQueryable()));
}
