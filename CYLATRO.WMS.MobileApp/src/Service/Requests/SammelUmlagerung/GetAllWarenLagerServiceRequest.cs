/*
 * Loads the list of UmlagerungsWarenLager from the warehouse service as a list request.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.WarenLager;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service.Requests.SammelUmlagerung
{
    public class GetAllWarenLagerServiceRequest : ServiceListRequest<UmlagerungsWarenLager>, IGetAllWarenLagerServiceRequest
    {
        #region Constructors

        public GetAllWarenLagerServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        #endregion

        #region Methods

        /// <inheritdoc/>
        protected override async Task<List<UmlagerungsWarenLager>> FetchListAsync(int offset, int limit)
        {
            // Neither offset nor limit is passed on, so the paging values the base supplies have
            // no effect on this service call.
            return await this.GetService<IWarenLagerService>().GetAllWarenLagerAsync(this.CancellationTokenSource.Token);
        }

        #endregion
    }
}
