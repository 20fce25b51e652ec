/*
 * Loads a list of CategoryData typed by KommissionierwagenStatus from GetPickwagenAnzahlAsync of
 * the dashboard service, for the generic list-request base class.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Dashboard;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using System.Collections.Generic;
using System.Threading.Tasks;

#nullable enable

namespace CYLATRO.WMS.MobileApp.Service.Requests.Dashboard
{
    public class GetPickwagenAnzahlServiceRequest : ServiceListRequest<CategoryData<KommissionierwagenStatus>>, IGetPickwagenAnzahlServiceRequest
    {
        public GetPickwagenAnzahlServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        /// <summary>
        /// offset and limit are not passed on, so every fetch returns the full category list the
        /// service sends back.
        /// </summary>
        protected override async Task<List<CategoryData<KommissionierwagenStatus>>?> FetchListAsync(int offset, int limit)
        {
            return await GetService<IDashboardService>().GetPickwagenAnzahlAsync(CancellationTokenSource.Token);
        }
    }
}
