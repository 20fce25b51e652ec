/*
 * Fetches the DatetimeDataList from GetAuftragAnzahlAsync of the dashboard service, using the
 * Interval and Steps it inherits from ServiceDatetimeDataListRequest.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Dashboard;
using System.Threading.Tasks;

#nullable enable

namespace CYLATRO.WMS.MobileApp.Service.Requests.Dashboard
{
    public class GetAuftragAnzahlServiceRequest : ServiceDatetimeDataListRequest, IGetAuftragAnzahlServiceRequest
    {
        public GetAuftragAnzahlServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        protected override async Task<DatetimeDataList?> FetchObjectAsync()
        {
            // Both values are read only when the fetch runs, so they must be set on the request
            // beforehand.
            return await GetService<IDashboardService>().GetAuftragAnzahlAsync(CancellationTokenSource.Token, Interval, Steps);
        }
    }
}
