/*
 * Deletes the WMS2Light data of one pick list. The caller sets PicklisteId, and FetchDataAsync
 * then resolves the pick-list service and passes it that id together with the request's
 * cancellation token.
 */
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
namespace CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung
{
    /// <summary>
    /// Service Request für WMS2Light Löschung
    /// </summary>
    public class DeleteWms2LightServiceRequest : ServiceRequest, IDeleteWms2LightServiceRequest
    {
        public DeleteWms2LightServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        /// <summary>
        /// Key of the pick list whose WMS2Light data is deleted. It must be set before the request
        /// runs, because it is read only inside FetchDataAsync.
        /// </summary>
        public int PicklisteId { get; set; }

        protected override async Task FetchDataAsync()
        {
            var service = GetService<IPicklisteService>();
            // If no pick-list service can be resolved, the method returns without deleting
            // anything and without raising an error, so the caller sees a completed request either
            // way.
            if (service is null)
            {
                return;
            }
            // The shared CancellationTokenSource lets a cancel on this request also cancel the
            // delete call.
            await service.DeleteWms2LightAsync(CancellationTokenSource.Token, PicklisteId);
        }
    }
}
