/*
 * Fetches the DatetimeDataList from GetPaketeAnzahlAsync of the dashboard service, using Interval
 * and Steps inherited from ServiceDatetimeDataListRequest.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Dashboard;
using System.Threading.Tasks;

#nullable enable

namespace CYLATRO.WMS.MobileApp.Service.Requests.Dashboard
{
    public class GetPacketeAnzahlServiceRequest : ServiceDatetimeDataListRequest, IGetPaketeAnzahlServiceRequest
    {
        public GetPacketeAnzahlServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        protected override async Task<DatetimeDataList?> FetchObjectAsync()
        {
            // Interval and Steps are read when the fetch runs, so set them on the request first.
            return await GetService<IDashboardService>().GetPaketeAnzahlAsync(CancellationTokenSource.Token, Interval, Steps);
        }
    }
}
