/*
 * Validates a warehouse ID and then awaits the repository's query of employee locations for that
 * warehouse, optionally narrowed by activity type IDs. The checks match the single-employee
 * handler except that there is no user ID. ActivityTypeIds is forwarded without any check, so the
 * repository decides what a null or empty list means.
 */
using CYLATRO.Framework.CQRS.Queries.Abstractions;
using CYLATRO.Framework.Core.Telemetry;
using CYLATRO.WMS.Domain.Contracts.EmployeeLocationHistory;
using CYLATRO.WMS.Domain.Contracts.EmployeeLocationHistory.Models;
using CYLATRO.WMS.Domain.Contracts.EmployeeLocationHistory.Queries;
using CYLATRO.WMS.Domain.Contracts.Exceptions.EmployeeLocationHistory;

namespace CYLATRO.WMS.Domain.EmployeeLocationHistory.Queries;

/// <summary>
/// Handles queries that return the last known position of each employee for a warehouse.
/// </summary>
internal sealed class QueryEmployeeLocationsHandler : IQueryHandler<QueryEmployeeLocationsQuery, IQueryable<IEmployeeLocationItem>?>
{
    private readonly IEmployeeLocationQueryRepository _queryRepository;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="queryRepository">The employee location history query repository.</param>
    public QueryEmployeeLocationsHandler(IEmployeeLocationQueryRepository queryRepository)
    {
        _queryRepository = queryRepository;
    }

    /// <inheritdoc/>
    public async Task<IQueryable<IEmployeeLocationItem>?> HandleAsync(
        [Instrument] QueryEmployeeLocationsQuery query,
        CancellationToken cancellationToken = default)
    {
        // A null query and a missing warehouse ID are rejected with the same error code.
        if (query?.WarehouseId == null)
        {
            throw new EmployeeLocationException("EMPLOYEE_LOCATION_VALIDATION_FAILED");
        }

        // A key whose identifier is 0 or below fails the same way as a missing one.
        int warehouseId = (int) query.WarehouseId.GetIdentifier();
        if (warehouseId <= 0)
        {
            throw new EmployeeLocationException("EMPLOYEE_LOCATION_VALIDATION_FAILED");
        }

        // ConfigureAwait(false) avoids resuming on the caller's synchronization context; the
        // cancellation token is forwarded to the repository.
        return await _queryRepository
            .QueryEmployeeLocationsAsync(warehouseId, query.ActivityTypeIds, cancellationToken)
            .ConfigureAwait(false);
    }
}
