/*
 * Fetches the open picklists from the picklist service as a list request.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Sammelkommissionierung
{
    public class GetPicklistenStatusOffenServiceRequest : ServiceListRequest<Pickliste>, IGetPicklistenStatusOffenServiceRequest
    {
        #region Constructors

        public GetPicklistenStatusOffenServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        #endregion

        #region Methods

        /// <inheritdoc/>
        protected override async Task<List<Pickliste>> FetchListAsync(int offset, int limit)
        {
            // Neither offset nor limit reaches the service, so the base's paging does not narrow
            // what this returns; only the token is passed along.
            return await this.GetService<IPicklisteService>().GetPicklistenStatusOffenAsync(this.CancellationTokenSource.Token);
        }

        #endregion
    }

}
