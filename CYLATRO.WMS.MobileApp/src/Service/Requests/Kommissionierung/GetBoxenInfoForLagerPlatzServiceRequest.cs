/*
 * Lists BoxPlatzAllInfo entries for the storage location given by PlatzId, read from
 * IBoxPlatzService.
 */
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung
{
	public class GetBoxenInfoForLagerPlatzServiceRequest : ServiceListRequest<BoxPlatzAllInfo>, IGetBoxenInfoForLagerPlatzServiceRequest
	 {
        #region constructor

	    public GetBoxenInfoForLagerPlatzServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        #endregion

        /// <summary>
        /// Requested PlatzId
        /// </summary>
		public int PlatzId { get; set; }

		protected override async Task<System.Collections.Generic.List<BoxPlatzAllInfo>> FetchListAsync(int offset, int limit)
		{
            var service = GetService<IBoxPlatzService>();
			// Only the token and PlatzId are sent, and offset and limit are not forwarded. The
			// constructor sets no Limit or append mode, so those settings stay as the base leaves
			// them.
			return await service.GetBoxenInfoForLagerPlatzAsync(CancellationTokenSource.Token, PlatzId);
		}
	}
}
