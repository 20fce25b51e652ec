using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.AutoStore;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Inventur
{
    /// <summary>
    /// Service request to close the current bin and get the next one.
    /// </summary>
    public class CloseCurrentAndGetNextBinServiceRequest :  ServiceRequest, ICloseCurrentAndGetNextBinServiceRequest, IServiceRequestWithAutoStore
    {

        #region constructor

        /// <summary>
        /// AutoStoreWarenBuchung must be set before this request runs.
        /// </summary>
        public CloseCurrentAndGetNextBinServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        #endregion

        /// <summary>
        /// Requested AutoStoreWarenbuchung
        /// </summary>
        public AutoStoreWarenBuchung AutoStoreWarenBuchung { get; set; }

        /// <summary>
        /// method that will be executed to process this request
        /// </summary>
        /// <returns></returns>
        protected override Task FetchDataAsync()
        {
            // The port id is read from AutoStoreWarenBuchung, so a null value throws a
            // NullReferenceException here before any call is made.
            return GetService<IAutoStoreService>().CloseCurrentAndGetNextBinAsync(CancellationTokenSource.Token, AutoStoreWarenBuchung.PortId, AutoStoreWarenBuchung, RequestId);
        }
    }
}
