/*
 * Adds a storage location, given by its name, to an existing inventory through IInventurService
 * and returns the LagerPlatzInventurDaten that the service produces. The location goes over as the
 * raw LagerPlatzName string, so any lookup or matching by name happens in the service and not in
 * this class.
 */
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Inventur;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Inventur
{
	public class AddLagerplatzToInventurServiceRequest : ServiceObjectRequest<LagerPlatzInventurDaten>, IAddLagerplatzToInventurServiceRequest
	{

        #region constructor

	    public AddLagerplatzToInventurServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        #endregion

        /// <summary>
        /// Requested InventurId
        /// </summary>
		public int InventurId { get; set; }

        /// <summary>
        /// Requested LagerPlatzName
        /// </summary>
		public string LagerPlatzName { get; set; }

		protected override Task<LagerPlatzInventurDaten> FetchObjectAsync()
		{
			var service = GetService<IInventurService>();
			// InventurId and LagerPlatzName are sent together with the cancellation token and
			// RequestId.
			return service.AddLagerPlatzAsync(CancellationTokenSource.Token, InventurId, LagerPlatzName, RequestId);
		}
	}
}
