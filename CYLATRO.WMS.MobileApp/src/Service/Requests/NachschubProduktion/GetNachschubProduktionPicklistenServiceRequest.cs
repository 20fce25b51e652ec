/*
 * Loads all production replenishment pick lists. The request takes no parameters, and
 * FetchListAsync only forwards the cancellation token to the production replenishment service.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Picklisten.Nachschub;
namespace CYLATRO.WMS.MobileApp.Service.Requests.NachschubProduktion
{
    public class
        GetNachschubProduktionPicklistenServiceRequest : ServiceListRequest<NachschubSearchResult>,
        IGetNachschubProduktionPicklistenServiceRequest
    {
        public GetNachschubProduktionPicklistenServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        /// <summary>
        /// The offset and limit arguments are ignored, so each fetch returns the service's complete
        /// list in one call.
        /// </summary>
        protected override Task<List<NachschubSearchResult>> FetchListAsync(int offset, int limit)
        {
            return GetService<INachschubProduktionService>()
                .GetPicklistenNachschubProduktionAsync(CancellationTokenSource.Token);
        }
    }
}
