/*
 * Pages through the storage locations that belong to one inventory, read from ILagerPlatzService
 * as WarenLagerPlatzInventur entries and selected by InventurId.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Inventur
{
	public class GetWarenLagerPlaetzeServiceRequest : ServiceListRequest<WarenLagerPlatzInventur>, 
        IGetWarenLagerPlaetzeServiceRequest
    {
        #region constructor

	    public GetWarenLagerPlaetzeServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
	    {
	        // Turns on append mode and sets a Limit of 5 on the base list request. The offset and
	        // limit that the base then passes into FetchListAsync are forwarded to the service
	        // unchanged.
	        IsAppendEnabled = true;
	        Limit = 5;
	    }

	    #endregion

        /// <summary>
        /// Requested InventurId
        /// </summary>
		public int InventurId { get; set; }

		protected override async Task<List<WarenLagerPlatzInventur>> FetchListAsync(int offset, int limit)
		{
            var service = GetService<ILagerPlatzService>();
			return await service.GetAllWarenLagerPlatzByInventurAsync(CancellationTokenSource.Token, InventurId, offset, limit);
		}
	}
}
