/*
 * Pages through DatetimeDataPreview entries from GetPaketeListAsync for the Interval and Steps set
 * on the request.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Dashboard;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Dashboard
{
    public class GetPaketeListServiceRequest : ServiceListRequest<DatetimeDataPreview>, IGetPaketeListServiceRequest
    {
        public GetPaketeListServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
            // Limit 5 and IsAppendEnabled configure the base list request; FetchListAsync hands
            // whatever offset and limit it receives to GetPaketeListAsync unchanged.
            Limit = 5;
            IsAppendEnabled = true;
        }

        public int Interval { get; set; }

        public TimeInterval Steps { get; set; }

        protected override async Task<List<DatetimeDataPreview>?> FetchListAsync(int offset, int limit)
        {
            return await GetService<IDashboardService>().GetPaketeListAsync(CancellationTokenSource.Token, Interval, Steps, offset, limit);
        }
    }
}
