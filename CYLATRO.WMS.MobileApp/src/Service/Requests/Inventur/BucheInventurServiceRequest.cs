/*
 * Runs BucheInventurAsync for the inventory given by InventurId. The request produces no result
 * object, only completion.
 */
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Inventur
{
	public class BucheInventurServiceRequest : ServiceRequest, IBucheInventurServiceRequest
	{

        #region constructor

        public BucheInventurServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        #endregion

        /// <summary>
        /// Requested InventurId
        /// </summary>
		public int InventurId { get; set; }

		protected override async Task FetchDataAsync()
		{
            var service = GetService<IInventurService>();
			// If GetService returns null, the method finishes without calling anything. The
			// request then completes quietly instead of throwing.
			if (service != null)
			{
			    await service.BucheInventurAsync(CancellationTokenSource.Token, InventurId, RequestId);
			}
		}
	}
}
