/*
 * Loads a list of CategoryData typed by BoxPlatzStatus from GetVersandboxenAnzahlAsync of the
 * dashboard service, for the generic list-request base class.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.Dashboard;
using System.Collections.Generic;
using System.Threading.Tasks;

#nullable enable

namespace CYLATRO.WMS.MobileApp.Service.Requests.Dashboard
{
    public class GetVersandboxenAnzahlServiceRequest : ServiceListRequest<CategoryData<BoxPlatzStatus>>, IGetVersandboxenAnzahlServiceRequest
    {
        public GetVersandboxenAnzahlServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        /// <summary>
        /// offset and limit are not passed on, so every fetch returns the full category list the
        /// service sends back.
        /// </summary>
        protected override async Task<List<CategoryData<BoxPlatzStatus>>?> FetchListAsync(int offset, int limit)
        {
            return await GetService<IDashboardService>().GetVersandboxenAnzahlAsync(CancellationTokenSource.Token);
        }
    }
}
