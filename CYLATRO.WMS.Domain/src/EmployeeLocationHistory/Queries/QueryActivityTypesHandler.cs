using CYLATRO.Framework.CQRS.Queries.Abstractions;
using CYLATRO.Framework.Core.Telemetry;
using CYLATRO.WMS.Domain.Contracts.EmployeeLocationHistory;
using CYLATRO.WMS.Domain.Contracts.EmployeeLocationHistory.Models;
using CYLATRO.WMS.Domain.Contracts.EmployeeLocationHistory.Queries;

namespace CYLATRO.WMS.Domain.EmployeeLocationHistory.Queries;

/// <summary>
/// Handles queries that return the activity types of the employee location history.
/// </summary>
internal sealed class QueryActivityTypesHandler : IQueryHandler<QueryActivityTypesQuery, IQueryable<ActivityTypeDto>>
{
    /// <summary>
    /// Only dependency; the handler holds no state of its own.
    /// </summary>
    private readonly IEmployeeLocationQueryRepository _queryRepository;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="queryRepository">The employee location history query repository.</param>
    public QueryActivityTypesHandler(IEmployeeLocationQueryRepository queryRepository)
    {
        _queryRepository = queryRepository;
    }

    /// <inheritdoc/>
    public Task<IQueryable<ActivityTypeDto>> HandleAsync(
        [Instrument] QueryActivityTypesQuery query,
        CancellationToken cancellationToken = default)
    {
        // The query carries no filters, so it is ignored. The repository result is wrapped as
        // already completed, so no work runs asynchronously here and the query is not executed
        // until the caller enumerates it.
        return Task.FromResult(_queryRepository.GetActivityTypes());
    }
}
