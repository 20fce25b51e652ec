/*
 * Resets one return booking and returns the decimal value the return service reports. The caller
 * sets RetoureKey. FetchObjectAsync resolves the return service and sends the key with the
 * cancellation token and RequestId.
 */
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
namespace CYLATRO.WMS.MobileApp.Service.Requests.Retoure
{
    public class ResetRetoureServiceRequest : 
        ServiceObjectRequest<decimal>, IResetRetoureServiceRequest
    {
        public ResetRetoureServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }
        public int RetoureKey { get; set; }

        protected override async Task<decimal> FetchObjectAsync()
        {
            var service = GetService<IRetoureService>();
            // With no return service available, the result is -1 instead of an exception, so
            // callers get that value when the reset was not attempted.
            if (service is null)
            {
                return -1M;
            }

            // RequestId from the base request goes along with the key.
            return await service.ResetRetoureAsync
                (
                    CancellationTokenSource.Token,
                    RetoureKey,
                    RequestId
                );
        }
    }
}
