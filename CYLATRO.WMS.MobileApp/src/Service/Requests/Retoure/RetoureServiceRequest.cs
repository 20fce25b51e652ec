/*
 * Books a returned item into a storage place against an order and returns the return-specific
 * success result. The caller sets the booking, storage place, order key and warning flag.
 * FetchObjectAsync forwards them with the cancellation token and RequestId to the goods-booking
 * service.
 */
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
namespace CYLATRO.WMS.MobileApp.Service.Requests.Retoure
{
    public class RetoureServiceRequest : ServiceObjectRequest<RetoureWarenBuchungSuccessfull>,
        IRetoureServiceRequest
    {
        public RetoureServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }
        
        public WarenBuchungRetoure WarenBuchung { get; set; }
        public WarenLagerPlatz WarenLagerPlatz { get; set; }
        /// <summary>
        /// Order key as an int, passed between the storage place and the booking data.
        /// </summary>
        public int Auftrag { get; set; }
        public bool IgnoreWarnings { get; set; }

        protected override Task<RetoureWarenBuchungSuccessfull> FetchObjectAsync()
        {
            // The argument order is storage place, order, booking, warning flag, then RequestId.
            // It differs from the property order, so keep it in sync with the service signature.
            return GetService<IWarenBuchungService>()
                .RetoureAsync(CancellationTokenSource.Token, WarenLagerPlatz,Auftrag, WarenBuchung, IgnoreWarnings, RequestId);
        }
    }
}
