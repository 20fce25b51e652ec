/*
 * Base for dashboard requests that fetch a DatetimeDataList; it adds the Interval and Steps values
 * that its subclasses pass to the dashboard service, and overrides no fetch itself.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Dashboard;

#nullable enable

namespace CYLATRO.WMS.MobileApp.Service.Requests.Dashboard
{
    public class ServiceDatetimeDataListRequest : ServiceObjectRequest<DatetimeDataList>, IServiceDatetimeDataListRequest
    {
        public ServiceDatetimeDataListRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public int Interval { get; set; }

        public TimeInterval Steps { get; set; }
    }
}
