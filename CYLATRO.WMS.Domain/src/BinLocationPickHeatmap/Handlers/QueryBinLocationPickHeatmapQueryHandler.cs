/*
 * Normalizes the query's optional start and end dates to midnight, checks their order and asks the
 * repository for pick heatmap items in the resulting range. A missing end date falls back to today
 * and a missing start date to the end date, so a query with neither covers only the current day.
 * The end is passed as the following midnight, so the range reaches to the end of the end day.
 */
using CYLATRO.Framework.CQRS.Queries.Abstractions;
using CYLATRO.Framework.Core.Telemetry;
using CYLATRO.WMS.Domain.Contracts.BinLocationPickHeatmap;
using CYLATRO.WMS.Domain.Contracts.BinLocationPickHeatmap.Models;
using CYLATRO.WMS.Domain.Contracts.BinLocationPickHeatmap.Queries;
using CYLATRO.WMS.Domain.Contracts.Exceptions.BinLocationPickHeatmap;

namespace CYLATRO.WMS.Domain.BinLocationPickHeatmap.Handlers;

/// <summary>
/// Handles queries that return bin location pick heatmap items for a date range.
/// </summary>
public sealed class QueryBinLocationPickHeatmapQueryHandler : IQueryHandler<QueryBinLocationPickHeatmapQuery, IQueryable<IBinLocationPickHeatmapItem>>
{
    private readonly IBinLocationPickHeatmapQueryRepository _queryRepository;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="queryRepository">The bin location pick heatmap query repository.</param>
    public QueryBinLocationPickHeatmapQueryHandler(IBinLocationPickHeatmapQueryRepository queryRepository)
    {
        _queryRepository = queryRepository;
    }

    /// <inheritdoc />
    public Task<IQueryable<IBinLocationPickHeatmapItem>> HandleAsync(
        [Instrument] QueryBinLocationPickHeatmapQuery query,
        CancellationToken cancellationToken = default)
    {
        // Local current time, so the default day and offset follow the server's clock.
        DateTimeOffset defaultDate = DateTimeOffset.Now;
        DateTimeOffset endDatePart = GetDatePart(query.EndDate ?? defaultDate);
        // The start falls back to the end date after it is truncated, so leaving the start out
        // gives a one-day range.
        DateTimeOffset startDatePart = GetDatePart(query.StartDate ?? endDatePart);

        // Equal dates are allowed; only a start after the end is rejected.
        if (startDatePart > endDatePart)
        {
            throw new BinLocationPickHeatmapException("BIN_LOCATION_PICK_HEATMAP_INVALID_DATE_RANGE");
        }

        // Example: a start of day 3 at 14:20 and an end of day 5 at 09:00 become day 3 00:00 and
        // day 6 00:00, so all of day 5 is covered.
        IQueryable<IBinLocationPickHeatmapItem> result = _queryRepository.Query(startDatePart, endDatePart.AddDays(1));
        return Task.FromResult(result);
    }

    /// <summary>
    /// Drops the time of day but keeps the original offset, so the result is midnight at that
    /// value's own offset, not in UTC.
    /// </summary>
    private static DateTimeOffset GetDatePart(DateTimeOffset date)
    {
        return new DateTimeOffset(date.Year, date.Month, date.Day, 0, 0, 0, date.Offset);
    }
}
