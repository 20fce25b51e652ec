/*
 * Checks the query for a warehouse ID and a positive user ID, then awaits the repository's lookup
 * of that user's location in that warehouse. Every failed check throws EmployeeLocationException
 * with the same EMPLOYEE_LOCATION_VALIDATION_FAILED code, so the code alone does not say which
 * input was wrong.
 */
using CYLATRO.Framework.CQRS.Queries.Abstractions;
using CYLATRO.Framework.Core.Telemetry;
using CYLATRO.WMS.Domain.Contracts.EmployeeLocationHistory;
using CYLATRO.WMS.Domain.Contracts.EmployeeLocationHistory.Models;
using CYLATRO.WMS.Domain.Contracts.EmployeeLocationHistory.Queries;
using CYLATRO.WMS.Domain.Contracts.Exceptions.EmployeeLocationHistory;

namespace CYLATRO.WMS.Domain.EmployeeLocationHistory.Queries;

/// <summary>
/// Handles queries that return the last known position of a specific employee.
/// </summary>
internal sealed class QueryEmployeeLocationHandler : IQueryHandler<QueryEmployeeLocationQuery, IQueryable<IEmployeeLocationItem>?>
{
    private readonly IEmployeeLocationQueryRepository _queryRepository;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="queryRepository">The employee location history query repository.</param>
    public QueryEmployeeLocationHandler(IEmployeeLocationQueryRepository queryRepository)
    {
        _queryRepository = queryRepository;
    }

    /// <inheritdoc/>
    public async Task<IQueryable<IEmployeeLocationItem>?> HandleAsync(
        [Instrument] QueryEmployeeLocationQuery query,
        CancellationToken cancellationToken = default)
    {
        // The null-conditional operator also catches a null query; a user ID of 0 or below fails
        // here as well.
        if (query?.WarehouseId == null
            || query.UserId <= 0)
        {
            throw new EmployeeLocationException("EMPLOYEE_LOCATION_VALIDATION_FAILED");
        }

        // The identifier is cast to int and checked on its own, because a non-null key can still
        // hold 0 or a negative value.
        int warehouseId = (int) query.WarehouseId.GetIdentifier();
        if (warehouseId <= 0)
        {
            throw new EmployeeLocationException("EMPLOYEE_LOCATION_VALIDATION_FAILED");
        }

        // The repository's result, which may be null, is returned as is, and the cancellation
        // token is passed through.
        return await _queryRepository
            .QueryEmployeeLocationAsync(warehouseId, query.UserId, cancellationToken)
            .ConfigureAwait(false);
    }
}
