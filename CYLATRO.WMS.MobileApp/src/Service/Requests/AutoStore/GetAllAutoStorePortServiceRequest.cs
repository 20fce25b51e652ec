/*
 * Retrieves all AutoStore ports as a single list from the AutoStore service.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.AutoStore;
using System.Collections.Generic;
using System.Threading.Tasks;

#nullable enable

namespace CYLATRO.WMS.MobileApp.Service.Requests.AutoStore
{
    public class GetAllAutoStorePortServiceRequest : ServiceListRequest<AutoStorePort>, IGetAllAutoStorePortServiceRequest
    {
        public GetAllAutoStorePortServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        /// <summary>
        /// Paging values are dropped; GetAllAutoStorePortsAsync receives only the cancellation
        /// token, so every fetch returns the complete port list the service provides.
        /// </summary>
        protected override async Task<List<AutoStorePort>?> FetchListAsync(int offset, int limit)
        {
            return await GetService<IAutoStoreService>().GetAllAutoStorePortsAsync(CancellationTokenSource.Token);
        }
    }
}
