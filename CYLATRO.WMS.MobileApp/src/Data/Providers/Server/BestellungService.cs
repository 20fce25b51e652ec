/*
 * Queries and completes supplier orders on the server. The find methods build routes with encoded
 * string filters and paging, then read MobileLieferantenBestellungDto rows as
 * LieferantenBestellung through the inherited GetListAsync. The completion call posts with no
 * body. The paged methods here default to ten rows.
 */
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Bestellung;
using CYLATRO.WMS.MobileApp.Data.Providers.Server;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Bestellung;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    public class BestellungService : RestClientService, IBestellungService
    {
        public BestellungService(CYLATRO.MobileApp.Shared.Core.IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public async Task<List<LieferantenBestellung>> FindOffeneBestellungenAsync(CancellationToken cancellationToken, int start = 0, int length = 10, params string[] artikelNummern)
        {
            // For artikelNummern ["A","B"], each value goes through Encode and the result is
            // bestellung/artikel?artikelEANs=A&artikelEANs=B&start=0&length=10; with a null or
            // empty array the ?. comparison is false, so only paging is sent.
            var encodedEANs = artikelNummern?.Length > 0 ? "artikelEANs=" + string.Join("&artikelEANs=", artikelNummern.Select(Encode)) + "&" : string.Empty;
            var query = $"bestellung/artikel?{encodedEANs}start={start}&length={length}";
            return await GetListAsync<LieferantenBestellung, MobileLieferantenBestellungDto>(cancellationToken, query).ConfigureAwait(false);
        }

        public async Task<List<LieferantenBestellung>> FindOffeneBestellungenByLieferAvisPaketAsync(CancellationToken cancellationToken, string query, int start = 0, int length = 10)
        {
            var offeneBestellungenQuery = $"bestellung/lieferavis/paket?query={Encode(query)}&start={start}&length={length}";
            return await GetListAsync<LieferantenBestellung, MobileLieferantenBestellungDto>(cancellationToken, offeneBestellungenQuery).ConfigureAwait(false);
        }

        public async Task<List<LieferantenBestellung>> FindOffeneBestellungenByBestellNrAsync(CancellationToken cancellationToken, string bestellNr, int start = 0, int length = 10)
        {
            var query = $"bestellung?bestellNr={Encode(bestellNr)}&start={start}&length={length}";
            return await GetListAsync<LieferantenBestellung, MobileLieferantenBestellungDto>(cancellationToken, query).ConfigureAwait(false);
        }

        public async Task CompleteBestellungAsync(CancellationToken cancellationToken, int bestellungKey, Guid identifier)
        {
            var query = $"bestellung/{bestellungKey}/complete";

            // The post goes straight to RestClient with a null body, so no result is mapped or
            // returned.
            await RestClient.PostAsync(cancellationToken, query, null, identifier, false).ConfigureAwait(false);
        }

        public async Task<List<LieferantenBestellung>> FindOffeneBestellungenByLieferantAsync(CancellationToken cancellationToken, int lieferantKey)
        {
            // This lookup sends no paging values.
            var query = $"bestellung/lieferant/{lieferantKey}";

            return await GetListAsync<LieferantenBestellung, MobileLieferantenBestellungDto>(cancellationToken, query).ConfigureAwait(false);
        }
    }
}
