/*
 * Creates a new Inventur through IInventurService and returns it. AnzahlPlatz is the only value
 * passed besides the cancellation token and RequestId.
 */
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Inventur
{
	public class CreateInventurServiceRequest : ServiceObjectRequest<Model.Inventur.Inventur>, ICreateInventurServiceRequest
     {
        #region constructor

	    public CreateInventurServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        #endregion

        /// <summary>
        /// Requested AnzahlPlatz
        /// </summary>
		public int AnzahlPlatz { get; set; }

		protected override async Task<Model.Inventur.Inventur> FetchObjectAsync()
		{
			var service = GetService<IInventurService>();
			// AnzahlPlatz keeps its default of 0 if it is never set, and it is passed on without
			// any check.
			return await service.CreateInventurAsync(CancellationTokenSource.Token, AnzahlPlatz, RequestId);
		}
	}
}
