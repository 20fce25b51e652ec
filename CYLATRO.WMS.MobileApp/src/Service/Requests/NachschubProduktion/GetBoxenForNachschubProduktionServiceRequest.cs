/*
 * Lists the boxes of a production replenishment entry identified by Key. FetchListAsync calls the
 * production replenishment service once and returns its full list.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Picklisten.Nachschub;
namespace CYLATRO.WMS.MobileApp.Service.Requests.NachschubProduktion
{
    public class GetBoxenForNachschubProduktionServiceRequest
        : ServiceListRequest<BoxForNachschubProduktion>, IGetBoxenForNachschubProduktionServiceRequest
    {
        public GetBoxenForNachschubProduktionServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public int Key { get; set; }

        /// <summary>
        /// The offset and limit arguments are not used. The task from the service is returned
        /// directly, without awaiting it here.
        /// </summary>
        protected override Task<List<BoxForNachschubProduktion>> FetchListAsync(int offset, int limit)
        {
            return GetService<INachschubProduktionService>()
                .GetBoxenForNachschubProduktionAsync(CancellationTokenSource.Token, Key);
        }
    }
}
