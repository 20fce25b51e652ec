/*
 * List request for DatetimeDataPreview items, parameterized by an integer Interval and a
 * TimeInterval Steps value.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Dashboard;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Dashboard;

public interface IDatetimeDataPreviewServiceListRequest : IServiceListRequest<DatetimeDataPreview>
{
    int Interval { get; set; }

    TimeInterval Steps { get; set; }
}
