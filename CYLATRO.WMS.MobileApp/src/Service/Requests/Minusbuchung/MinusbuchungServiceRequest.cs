/*
 * Books a stock removal (Minusbuchung) of one item at one storage place and returns the service's
 * success result. The caller fills WarenBuchung and LagerPlatz first. FetchObjectAsync then hands
 * both to the goods-booking service along with the cancellation token and the base request's
 * RequestId.
 */
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
namespace CYLATRO.WMS.MobileApp.Service.Requests.Minusbuchung
{
    public class MinusbuchungServiceRequest : ServiceObjectRequest<WarenBuchungSuccessfull>,
        IMinusbuchungServiceRequest
    {
        public MinusbuchungServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }
        
        /// <summary>
        /// Booking data for the removal. It is passed to the service as the third argument, after
        /// the storage place.
        /// </summary>
        public SingleWarenBuchung WarenBuchung { get; set; }
        public WarenLagerPlatz LagerPlatz { get; set; }

        protected override async Task<WarenBuchungSuccessfull> FetchObjectAsync()
        {
            // RequestId comes from the base request and is forwarded with every booking so the
            // service receives it with this call.
            return await GetService<IWarenBuchungService>()
                .MinusbuchungAsync(CancellationTokenSource.Token, LagerPlatz, WarenBuchung, RequestId);
        }
    }
}
