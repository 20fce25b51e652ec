/*
 * Object request for one DatetimeDataList, taking the same Interval and TimeInterval Steps inputs
 * as the preview list request.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Dashboard;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Dashboard;

public interface IServiceDatetimeDataListRequest : IServiceObjectRequest<DatetimeDataList>
{
    int Interval { get; set; }

    TimeInterval Steps { get; set; }
}
