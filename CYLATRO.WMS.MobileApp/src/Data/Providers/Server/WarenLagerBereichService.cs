/*
 * Fetches every storage area from "warenlagerbereich" as a list of WarenLagerBereich models,
 * declared with MobileWarenLagerBereichDto as the transfer type. The request takes no filter, key
 * or paging parameters.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenLagerBereich;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.WarenLagerBereich;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    public class WarenLagerBereichService : RestClientService, IWarenLagerBereichService
    {
        public WarenLagerBereichService(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public async Task<List<WarenLagerBereich>> GetAllLagerBereicheAsync(CancellationToken cancellationToken)
        {
            string restUri = "warenlagerbereich";
            return await GetListAsync<WarenLagerBereich, MobileWarenLagerBereichDto>(cancellationToken, restUri);
        }
    }
}
