/*
 * Deletes one return position and returns the service's DeleteRetoureResult. RetourePosKey is the
 * only input and is passed to the return service with the cancellation token.
 */
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Result;
namespace CYLATRO.WMS.MobileApp.Service.Requests.Retoure
{
    public class DeleteRetoureServiceRequest :
        ServiceObjectRequest<DeleteRetoureResult>, IDeleteRetoureServiceRequest
    {
        public DeleteRetoureServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }
        
        /// <summary>
        /// Key of the return position to delete. It must be set before the request runs.
        /// </summary>
        public int RetourePosKey { get; set; }

        protected override Task<DeleteRetoureResult> FetchObjectAsync()
        {
            return GetService<IRetoureService>()
                .DeleteRetoureAsync(CancellationTokenSource.Token, RetourePosKey);
        }
    }
}
