/*
 * Lists the SubsetAuftrag entries for one pick list position and a subset number, read from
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
	public class GetPicklistenSubsetsForSubset : ServiceListRequest<SubsetAuftrag>, IGetPicklistenSubsetsForSubset
	{
        #region constructor

	    public GetPicklistenSubsetsForSubset(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        #endregion

        /// <summary>
        /// Requested PicklistenPosId
        /// </summary>
		public int PicklistenPosId { get; set; }

        /// <summary>
        /// Requested SubsetNumber
        /// </summary>
		public string SubsetNumber { get; set; }

		/// <summary>
		/// PicklistenPosId and the SubsetNumber string are passed as set, and a null SubsetNumber
		/// would go through unchanged. Offset and limit are not forwarded.
		/// </summary>
		protected override Task<List<SubsetAuftrag>> FetchListAsync(int offset, int limit)
		{
            var service = GetService<IPicklisteService>();
			return service.GetPicklistenSubsetsForSubsetAsync(CancellationTokenSource.Token, PicklistenPosId, SubsetNumber);
		}
	}
}
