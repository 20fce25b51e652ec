/*
 * Fetches a DatetimeDataList from GetInventurAnzahlAsync of the dashboard service.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Dashboard;
using System.Threading.Tasks;

#nullable enable

namespace CYLATRO.WMS.MobileApp.Service.Requests.Dashboard
{
    public class GetInventurAnzahlServiceRequest : ServiceObjectRequest<DatetimeDataList>, IGetInventurAnzahlServiceRequest
    {
        public GetInventurAnzahlServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        protected override async Task<DatetimeDataList?> FetchObjectAsync()
        {
            // Unlike the other count requests, it derives directly from ServiceObjectRequest and
            // sends no Interval or Steps, only the cancellation token.
            return await GetService<IDashboardService>().GetInventurAnzahlAsync(CancellationTokenSource.Token);
        }
    }
}
