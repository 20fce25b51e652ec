/*
 * Loads the article positions of a production replenishment entry, optionally narrowed to one box.
 * The caller sets Typ, Key and BoxId, and FetchListAsync forwards them to the production
 * replenishment service in that order.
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
        GetNachschubProduktionPositionenServiceRequest : ServiceListRequest<NachschubProduktionArtikel>,
        IGetNachschubProduktionPositionenServiceRequest
    {
        public GetNachschubProduktionPositionenServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }
        
        public int Key { get; set; }
        public NachschubSearchResultType Typ { get; set; }
        /// <summary>
        /// Third filter value sent to the service. What it selects, including its default of 0, is
        /// decided by the service.
        /// </summary>
        public int BoxId { get; set; }

        /// <summary>
        /// The offset and limit arguments are unused. The argument order is Typ, Key, BoxId, which
        /// differs from the declaration order above.
        /// </summary>
        protected override Task<List<NachschubProduktionArtikel>> FetchListAsync(int offset, int limit)
        {
            return GetService<INachschubProduktionService>()
                .GetNachschubProduktionPositionenAsync(CancellationTokenSource.Token, Typ, Key, BoxId);
        }
    }
}
