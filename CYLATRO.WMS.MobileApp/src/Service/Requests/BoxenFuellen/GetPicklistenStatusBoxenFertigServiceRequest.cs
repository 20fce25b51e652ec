/*
 * Loads the pick lists that GetPicklistenStatusBoxenFertigAsync of the pick-list service returns,
 * as one list.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service.Requests.BoxenFuellen
{
    public class GetPicklistenStatusBoxenFertigServiceRequest : ServiceListRequest<Pickliste>, IGetPicklistenStatusBoxenFertigServiceRequest
    {
        public GetPicklistenStatusBoxenFertigServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider) { }

        /// <summary>
        /// offset and limit go unused; the service call takes only the cancellation token, so each
        /// fetch returns its full result.
        /// </summary>
        protected override async Task<List<Pickliste>?> FetchListAsync(int offset, int limit)
        {
            return await GetService<IPicklisteService>().GetPicklistenStatusBoxenFertigAsync(CancellationTokenSource.Token);
        }
    }
}
