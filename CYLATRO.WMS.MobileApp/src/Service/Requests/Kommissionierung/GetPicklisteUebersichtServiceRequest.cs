/*
 * Loads the positions of one pick list as PicklistenPosInUebersicht entries from
 * IPicklisteService. PicklisteId and the chosen PicklistenSortOptions are passed along.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung
{
    public class GetPicklisteUebersichtServiceRequest : ServiceListRequest<PicklistenPosInUebersicht>, IGetPicklisteUebersichtServiceRequest
    {
        #region constructor

        public GetPicklisteUebersichtServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        #endregion

        /// <summary>
        /// Requested PicklisteId
        /// </summary>
        public int PicklisteId { get; set; }
        
        /// <summary>
        /// The value goes straight to the service. If it is never set, it holds the enum's default
        /// value.
        /// </summary>
        public PicklistenSortOptions PicklistenSortOptions { get; set; }

        protected override Task<List<PicklistenPosInUebersicht>> FetchListAsync(int offset, int limit)
        {
            var service = GetService<IPicklisteService>();
            // The offset and limit arguments are not forwarded, so the service receives no paging
            // values.
            return service.PicklisteOverviewAsync(CancellationTokenSource.Token, PicklisteId, PicklistenSortOptions);
        }
    }
}
