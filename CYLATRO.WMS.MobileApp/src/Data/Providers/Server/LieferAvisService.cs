/*
 * Searches the server's delivery-notice packages by a free-text query. The search can cover all
 * packages or be limited to one order or one supplier. Each method builds a paged URL under
 * "lieferavis/paket" and awaits GetListAsync from the RestClientService base, returning the list
 * of LieferAvisPaket models. The methods share no state.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.LieferAvis;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.LieferAvis;
using IServiceProvider = CYLATRO.MobileApp.Shared.Core.IServiceProvider;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    public class LieferAvisService : RestClientService, ILieferAvisService
    {
        public LieferAvisService(IServiceProvider serviceProvider) : base(serviceProvider)
        {

        }

        public async Task<List<LieferAvisPaket>> FindLieferAvisPaketeAsync(CancellationToken cancellationToken, string query, int start = 0, int length = 5)
        {
            // The query goes through Encode. Start and length default to 0 and 5, so an unpaged
            // call asks for the first five packages.
            var requestUrl = $"lieferavis/paket?query={Encode(query)}&start={start}&length={length}";

            return await GetListAsync<LieferAvisPaket, MobileLieferAvisPaketDto>(cancellationToken, requestUrl);
        }

        public async Task<List<LieferAvisPaket>> FindLieferAvisPaketeFromBestellungAsync(CancellationToken cancellationToken, int bestellungId, string query, int start = 0, int length = 5)
        {
            // The order id goes into the path, narrowing the same encoded query to that order's
            // packages.
            var requestUrl = $"lieferavis/paket/bestellung/{bestellungId}?query={Encode(query)}&start={start}&length={length}";

            return await GetListAsync<LieferAvisPaket, MobileLieferAvisPaketDto>(cancellationToken, requestUrl);
        }

        public async Task<List<LieferAvisPaket>> FindLieferAvisPaketeFromLieferantAsync(CancellationToken cancellationToken, int lieferantId, string query, int start = 0, int length = 5)
        {
            // The supplier id goes into the path in the same way, narrowing the search to packages
            // of one supplier.
            var requestUrl = $"lieferavis/paket/lieferant/{lieferantId}?query={Encode(query)}&start={start}&length={length}";

            return await GetListAsync<LieferAvisPaket, MobileLieferAvisPaketDto>(cancellationToken, requestUrl);
        }
    }
}
