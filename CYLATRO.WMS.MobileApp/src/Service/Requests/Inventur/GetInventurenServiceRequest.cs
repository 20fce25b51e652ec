/*
 * Loads the list of Inventur objects from IInventurService as a list request.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Inventur;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Inventur
{
	public class GetInventurenServiceRequest : ServiceListRequest<Model.Inventur.Inventur>, IGetInventurenServiceRequest
    {
        #region constructor

	    public GetInventurenServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        #endregion

		protected override async Task<List<Model.Inventur.Inventur>> FetchListAsync(int offset, int limit)
		{
            var service = GetService<IInventurService>();
			// Only the cancellation token is passed. The offset and limit given to FetchListAsync
			// do not reach the service, so the service receives no paging values.
			return await service.GetInventurenAsync(CancellationTokenSource.Token);
		}
	}
}
