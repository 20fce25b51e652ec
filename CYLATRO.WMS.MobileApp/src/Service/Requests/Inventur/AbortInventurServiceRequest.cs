/*
 * Aborts the inventory given by InventurId through IInventurService and returns the Inventur that
 * the service gives back. The AutoStoreWarenBuchung is handed to the service together with the id.
 * Both properties are plain auto-properties that nothing here checks, so the caller must set them
 * before the request runs.
 */
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.AutoStore;
using CYLATRO.WMS.MobileApp.Model.Inventur;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Inventur
{
	public class AbortInventurServiceRequest : ServiceObjectRequest<Model.Inventur.Inventur>, IAbortInventurServiceRequest, IServiceRequestWithAutoStore
	{

        #region constructor

	    public AbortInventurServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        #endregion

        /// <summary>
        /// Requested InventurId
        /// </summary>
		public int InventurId { get; set; }

        /// <summary>
        /// Requested AutoStoreWarenBuchung
        /// </summary>
		public AutoStoreWarenBuchung AutoStoreWarenBuchung { get; set; }

		protected override Task<Model.Inventur.Inventur> FetchObjectAsync()
		{
            var service = GetService<IInventurService>();
			// The request's cancellation token and RequestId are forwarded with both properties.
			// The service task is returned directly instead of being awaited.
			return service.AbortInventurAsync(CancellationTokenSource.Token, InventurId, AutoStoreWarenBuchung, RequestId);
		}
	}
}
