/*
 * Books a stock addition (Plusbuchung) of one item at one storage place. The caller fills
 * WarenBuchung, LagerPlatz and IgnoreWarnings. FetchObjectAsync passes them to the goods-booking
 * service with the cancellation token and RequestId, and returns the service's success result.
 */
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
namespace CYLATRO.WMS.MobileApp.Service.Requests.Plusbuchung
{
    /// <summary>
    /// Service Request für Plusbuchungsdaten
    /// </summary>
    public class PlusbuchungServiceRequest : ServiceObjectRequest<WarenBuchungSuccessfull>,
        IPlusbuchungServiceRequest
    {
        public PlusbuchungServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
            
        }

        public SingleWarenBuchung WarenBuchung { get; set; }
        public WarenLagerPlatz LagerPlatz { get; set; }
        /// <summary>
        /// Forwarded to the service unchanged. It defaults to false when not set.
        /// </summary>
        public bool IgnoreWarnings { get; set; }

        protected override Task<WarenBuchungSuccessfull> FetchObjectAsync()
        {
            // The argument order is storage place, booking, warning flag, then RequestId. The
            // service task is returned without awaiting it here.
            return GetService<IWarenBuchungService>()
                .PlusbuchungAsync(CancellationTokenSource.Token, LagerPlatz,WarenBuchung, IgnoreWarnings, RequestId);
        }
    }
}
