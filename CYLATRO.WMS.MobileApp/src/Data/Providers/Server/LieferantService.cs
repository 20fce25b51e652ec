/*
 * Queries the server for suppliers under "lieferant". Results can be narrowed to those with open
 * orders matching article numbers, a delivery-notice package query or an order number, or the list
 * can cover all suppliers. Each method builds a paged URL and awaits GetListAsync from the
 * RestClientService base. Start and length default to 0 and 10.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Lieferant;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Lieferant;
using CancellationToken = System.Threading.CancellationToken;
using IServiceProvider = CYLATRO.MobileApp.Shared.Core.IServiceProvider;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    public class LieferantService : RestClientService, ILieferantService
    {
        public LieferantService(IServiceProvider serviceProvider) : base(serviceProvider)
        {

        }

        public async Task<List<Lieferant>> FindLieferantMitOffenerBestellungAsync(CancellationToken cancellationToken, int start = 0, int length = 10, params string[] artikelNummern)
        {
            // Each article number goes through Encode and is joined under a repeated artikelEANs
            // key, with a trailing "&" so start can follow. For encoded numbers e1 and e2 this
            // gives "artikelEANs=e1&artikelEANs=e2&". A null or empty array yields an empty
            // prefix, because a null Length compares as false.
            var artikelEAN = (artikelNummern?.Length > 0) ? "artikelEANs=" + string.Join("&artikelEANs=", artikelNummern.Select(Encode)) + "&" : string.Empty;
            // With no article numbers, the URL becomes "lieferant/artikel?start=0&length=10" under
            // the default paging.
            var requestUrl = $"lieferant/artikel?{artikelEAN}start={start}&length={length}";

            return await GetListAsync<Lieferant, MobileLieferantDto>(cancellationToken, requestUrl);
        }

        public async Task<List<Lieferant>> FindLieferantMitOffenerBestellungByLieferAvisPaketAsync(CancellationToken cancellationToken, string query, int start = 0, int length = 10)
        {
            // The package query is encoded and sent on the "lieferavis/paket" sub-path of the
            // supplier endpoint.
            var requestUrl = $"lieferant/lieferavis/paket?query={Encode(query)}&start={start}&length={length}";

            return await GetListAsync<Lieferant, MobileLieferantDto>(cancellationToken, requestUrl);
        }

        public async Task<List<Lieferant>> FindLieferantMitOffenerBestellungByBestellNrAsync(CancellationToken cancellationToken, string bestellNr, int start = 0, int length = 10)
        {
            // The order number is encoded before being placed in the bestellNr parameter.
            var requestUrl = $"lieferant/bestellung?bestellNr={Encode(bestellNr)}&start={start}&length={length}";

            return await GetListAsync<Lieferant, MobileLieferantDto>(cancellationToken, requestUrl);
        }

        public async Task<List<Lieferant>> GetLieferantenAsync(CancellationToken cancellationToken, int start = 0, int length = 10)
        {
            // No filter is sent, only the paging values.
            var requestUrl = $"lieferant?start={start}&length={length}";

            return await GetListAsync<Lieferant, MobileLieferantDto>(cancellationToken, requestUrl);
        }
    }
}
