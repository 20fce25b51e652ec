/*
 * Fetches the warehouses from "warenlager" as UmlagerungsWarenLager models, declared with
 * MobileUmlagerungsWarenLagerDto as the transfer type. The request takes no filter or paging
 * parameters.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenLager;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.WarenLager;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    public class WarenLagerService : RestClientService, IWarenLagerService
    {
        public WarenLagerService(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public async Task<List<UmlagerungsWarenLager>> GetAllWarenLagerAsync(CancellationToken cancellationToken)
        {
            string restUri = "warenlager";
            return await GetListAsync<UmlagerungsWarenLager, MobileUmlagerungsWarenLagerDto>(cancellationToken, restUri);
        }
    }
}
