/*
 * Fetches the serial numbers of one article from "seriennummer/artikel/{artikelId}" as a list of
 * Seriennummer models. The call is declared with MobileSeriennummerDto as the transfer type.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Seriennummer;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Seriennummer;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    public class SeriennummerService : RestClientService, ISeriennummerService
    {
        public SeriennummerService(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public async Task<List<Seriennummer>> GetAllSeriennummerByArtikelAsync(CancellationToken cancellationToken,
            int artikelId)
        {
            // For article 42 the path is "seriennummer/artikel/42". No query parameters or paging
            // are added, so the server's full list is requested.
            var restUri = string.Format("seriennummer/artikel/{0}", artikelId);
            return await GetListAsync<Seriennummer, MobileSeriennummerDto>(cancellationToken, restUri);
        }
    }
}
