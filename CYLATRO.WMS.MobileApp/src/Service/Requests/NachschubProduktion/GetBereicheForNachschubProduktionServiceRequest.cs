/*
 * Lists the storage areas (Bereiche) that belong to a production replenishment entry. The caller
 * sets Key and Typ, and FetchListAsync hands both to the production replenishment service, which
 * returns the full list.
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
        GetBereicheForNachschubProduktionServiceRequest : ServiceListRequest<BereichForNachschubProduktion>,
        IGetBereicheForNachschubProduktionServiceRequest
    {
        public GetBereicheForNachschubProduktionServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }


        public int Key { get; set; }
        /// <summary>
        /// Sent to the service before Key, even though Key is declared first here.
        /// </summary>
        public NachschubSearchResultType Typ { get; set; }

        /// <summary>
        /// Not marked async, so the service task is returned as is. The offset and limit arguments
        /// are ignored, so every fetch returns the complete area list.
        /// </summary>
        protected override Task<List<BereichForNachschubProduktion>> FetchListAsync(int offset, int limit)
        {
            return GetService<INachschubProduktionService>()
                .GetPicklistenBereicheAsync
                (
                    CancellationTokenSource.Token,
                    Typ,
                    Key
                );
        }
    }
}
