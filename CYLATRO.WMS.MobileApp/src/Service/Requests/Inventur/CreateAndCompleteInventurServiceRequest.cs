using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.AutoStore;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Inventur
{
    /// <summary>
    /// Service request to create and complete an inventory for a given bin
    /// </summary>
    public class CreateAndCompleteInventurServiceRequest : ServiceRequest, ICreateAndCompleteInventurServiceRequest, IServiceRequestWithAutoStore
    {

        #region constructor

        /// <summary>
        /// Creates a stock-taking for one bin and completes it in the same call, together with the
        /// automated storage data.
        /// </summary>
        public CreateAndCompleteInventurServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        #endregion

        /// <summary>
        /// Requested PlatzId
        /// </summary>
        public int PlatzId { get; set; }

        /// <summary>
        /// Requested AutoStoreWarenBuchung
        /// </summary>
        public AutoStoreWarenBuchung AutoStoreWarenBuchung { get; set; }

        /// <summary>
        /// method that will be executed to process this request
        /// </summary>
        /// <returns></returns>
        protected override Task FetchDataAsync()
        {
            // PlatzId and AutoStoreWarenBuchung are passed unchecked, so the service receives
            // whatever values were set, including 0 or null.
            return GetService<IInventurService>().SetInventurForPlatzAsync(CancellationTokenSource.Token, PlatzId, AutoStoreWarenBuchung, RequestId);
        }
    }
}
