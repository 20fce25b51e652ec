/*
 * Loads a single Inventur by its id from IInventurService.
 */
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Inventur
{
	public class GetInventurServiceRequest : ServiceObjectRequest<Model.Inventur.Inventur>, IGetInventurServiceRequest
	{
        private int _inventurId;
        #region constructor

	    public GetInventurServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        #endregion

        /// <summary>
        /// Every assignment calls ParameterChanged, even when the new value equals the old one.
        /// This differs from the Set-guarded setters in SaveArtikelServiceRequest.
        /// </summary>
        public int InventurId
        {
            get => _inventurId;
            set
            {
                _inventurId = value;
                ParameterChanged();
            }
        }

		protected override async Task<Model.Inventur.Inventur> FetchObjectAsync()
		{
            var service = GetService<IInventurService>();
			// Only the cancellation token and InventurId reach the service. No RequestId is passed
			// here.
			return await service.GetInventurByIdAsync(CancellationTokenSource.Token, InventurId);
		}
	}
}
