/*
 * Resets the status of the pick list given by PicklisteId to PicklisteStatus through
 * IPicklisteService. The request produces no result object.
 */
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung
{
	public class ResetPicklisteStatusServiceRequest : ServiceRequest, IResetPicklisteStatusServiceRequest
	{
        public ResetPicklisteStatusServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider){}

        /// <summary>
        /// Picklist whose status will be reset
        /// </summary>
        public int PicklisteId { get; set; }

        /// <summary>
        /// Status that will be reset
        /// </summary>
        public PicklistenStatus PicklisteStatus { get; set; }

        protected override async Task FetchDataAsync()
		{
            var service = GetService<IPicklisteService>();
            // If GetService returns null, the method completes without calling the service, so the
            // reset is silently skipped instead of throwing.
            if (service != null)
            {
                await service.ResetPicklisteStatusAsync(CancellationTokenSource.Token, PicklisteId, PicklisteStatus, RequestId);
            }
        }
	}
}
