/*
 * Loads a list of CategoryData typed by PicklistenStatus from GetPicklistenAnzahlAsync of the
 * dashboard service, for the generic list-request base class.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Dashboard;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using System.Collections.Generic;
using System.Threading.Tasks;

#nullable enable

namespace CYLATRO.WMS.MobileApp.Service.Requests.Dashboard
{
    public class GetPicklistenAnzahlServiceRequest : ServiceListRequest<CategoryData<PicklistenStatus>>, IGetPicklistenAnzahlServiceRequest
    {
        public GetPicklistenAnzahlServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        /// <summary>
        /// offset and limit are not passed on, so every fetch returns the full category list the
        /// service sends back.
        /// </summary>
        protected override async Task<List<CategoryData<PicklistenStatus>>?> FetchListAsync(int offset, int limit)
        {
            return await GetService<IDashboardService>().GetPicklistenAnzahlAsync(CancellationTokenSource.Token);
        }
    }
}
