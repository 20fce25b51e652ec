/*
 * Marks a supplier order as complete. The key in LieferantenBestellungKey is sent to the order
 * service together with the request's cancellation token and RequestId, and nothing is returned to
 * the caller.
 */
using System.Threading.Tasks;

using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;

namespace CYLATRO.WMS.MobileApp.Service.Requests.FreierWareneingang
{
    /// <inheritdoc cref="ICompleteBestellungenServiceRequest" />
    public class CompleteBestellungenServiceRequest : ServiceRequest, ICompleteBestellungenServiceRequest
    {
        /// <inheritdoc />
        public CompleteBestellungenServiceRequest(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        /// <inheritdoc />
        public int LieferantenBestellungKey { get; set; }

        /// <inheritdoc />
        protected override async Task FetchDataAsync()
        {
            // GetService may yield null here.
            var bestellungService = GetService<IBestellungService>();
            if (bestellungService is null)
            {
                // In that case the method returns without contacting the order service, and the
                // task finishes as if the call had succeeded.
                return;
            }

            await bestellungService.CompleteBestellungAsync(CancellationTokenSource.Token, LieferantenBestellungKey, RequestId);
        }
    }
}
