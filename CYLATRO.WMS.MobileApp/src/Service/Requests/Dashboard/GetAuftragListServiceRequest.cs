/*
 * Pages through DatetimeDataPreview entries from the dashboard service for a given Interval and
 * Steps.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Dashboard;
using System.Collections.Generic;
using System.Threading.Tasks;

#nullable enable

namespace CYLATRO.WMS.MobileApp.Service.Requests.Dashboard
{
    public class GetAuftragListServiceRequest : ServiceListRequest<DatetimeDataPreview>, IGetAuftragListServiceRequest
    {
        public GetAuftragListServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
            // Configures the base list request with a limit of five and appending enabled;
            // FetchListAsync forwards whatever offset and limit it receives to GetAuftragListAsync
            // unchanged.
            Limit = 5;
            IsAppendEnabled = true;
        }

        /// <summary>
        /// Declared here rather than inherited, unlike the count requests, which take Interval and
        /// Steps from ServiceDatetimeDataListRequest.
        /// </summary>
        public int Interval { get; set; }

        public TimeInterval Steps { get; set; }

        protected override async Task<List<DatetimeDataPreview>?> FetchListAsync(int offset, int limit)
        {
            return await GetService<IDashboardService>().GetAuftragListAsync(CancellationTokenSource.Token, Interval, Steps, offset, limit);
        }
    }
}
