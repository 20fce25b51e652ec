/*
 * Calls RequestBinAsync of the picklist service for one position of a picklist. As a plain
 * ServiceRequest it carries no result object.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Sammelkommissionierung
{
    public class RequestPicklisteBinServiceRequest : ServiceRequest, IRequestPicklisteBinServiceRequest
    {
        #region Constructors

        public RequestPicklisteBinServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        #endregion

        #region Properties

        public int PicklisteId { get; set; }

        public int PicklistePosId { get; set; }

        #endregion

        #region Methods

        protected override Task FetchDataAsync()
        {
            // Both ids must be set before the request runs. The picklist id goes first, then the
            // position id, and each is 0 if left unset.
            return this.GetService<IPicklisteService>().RequestBinAsync(this.CancellationTokenSource.Token, this.PicklisteId, this.PicklistePosId);
        }

        #endregion
    }

}
