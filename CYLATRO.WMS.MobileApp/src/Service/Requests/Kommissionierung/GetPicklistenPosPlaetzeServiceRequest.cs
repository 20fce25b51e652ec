/*
 * Lists the PicklistenPosPlaetze entries of the pick list given by PicklisteId, read from
 * IPicklisteService.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung
{
	public class GetPicklistenPosPlaetzeServiceRequest : ServiceListRequest<PicklistenPosPlaetze>, IGetPicklistenPosPlaetzeServiceRequest
	{

        #region constructor

	    public GetPicklistenPosPlaetzeServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        #endregion

        /// <summary>
        /// Requested PicklisteId
        /// </summary>
		public int PicklisteId { get; set; }

		protected override Task<List<PicklistenPosPlaetze>> FetchListAsync(int offset, int limit)
		{
            var service = GetService<IPicklisteService>();
			// Only the token and PicklisteId reach the service. Offset and limit are not passed,
			// and the constructor sets no Limit.
			return service.PicklistenPosPlaetzeAsync(CancellationTokenSource.Token, PicklisteId);
		}
	}
}
