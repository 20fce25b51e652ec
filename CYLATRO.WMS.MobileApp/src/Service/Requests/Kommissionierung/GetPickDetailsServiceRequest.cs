/*
 * Fetches the PickDetails for one combination of pick list, article and location from
 * IPicklisteService. All three ids are auto-properties that default to 0, and they are passed in
 * the order PicklistenId, ArtikelId, PlatzId.
 */
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung
{
	public class GetPickDetailsServiceRequest : ServiceObjectRequest<PickDetails>, IGetPickDetailsServiceRequest
	{
        #region constructor

	    public GetPickDetailsServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        #endregion

        /// <summary>
        /// Requested PicklistenId
        /// </summary>
		public int PicklistenId { get; set; }

        /// <summary>
        /// Requested ArtikelId
        /// </summary>
		public int ArtikelId { get; set; }

        /// <summary>
        /// Requested PlatzId
        /// </summary>
		public int PlatzId { get; set; }

		protected override async Task<PickDetails> FetchObjectAsync()
		{
            var service = GetService<IPicklisteService>();
			// Only the cancellation token accompanies the ids. No RequestId is forwarded.
			return await service.GetPickDetailsAsync(CancellationTokenSource.Token, PicklistenId, ArtikelId, PlatzId);
		}
	}
}
