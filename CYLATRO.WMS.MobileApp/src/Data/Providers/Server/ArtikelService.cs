/*
 * Sends article queries to the server and turns the answers into app models. Each method builds a
 * relative route and query string from its arguments. It then passes that route, a model type and
 * a transfer-object type to the inherited GetListAsync, GetObjectAsync or PostObjectAsync. String
 * arguments go through Encode before they are inserted, while ids, paging values and enum casts
 * are interpolated as they are. Several list methods pass the flat server rows to static Group
 * helpers on the model types, and a null result is returned unchanged. The class declares no
 * fields of its own.
 */
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel;
using CYLATRO.WMS.MobileApp.Data.Providers.Server;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Result;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    using CYLATRO.MobileApp.Shared.Core;

    using Newtonsoft.Json;

    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// The mobile app artikel service.
    /// </summary>
    public class ArtikelService : RestClientService, IArtikelService
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ArtikelService"/> class.
        /// </summary>
        /// <param name="serviceProvider">The <see cref="CYLATRO.MobileApp.Shared.Core.IServiceProvider"/></param>
        public ArtikelService(CYLATRO.MobileApp.Shared.Core.IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        /// <summary>
        /// Finds an artikel by artikel speicher.
        /// </summary>
        /// <param name="cancellationToken">The <see cref="CancellationToken"/>.</param>
        /// <param name="artikelSpeicher">The artikel speicher key.</param>
        /// <returns>The <see cref="Task"/> returning a <see cref="List{T}"/> of <see cref="Artikel"/>.</returns>
        public async Task<List<Artikel>> FindArtikelByArtikelSpeicherAsync(CancellationToken cancellationToken, string artikelSpeicher)
        {
            // A single lookup key goes out as the artikelSpeicher parameter with no paging values,
            // so the request itself sets no limit on how many matches come back; the rows are read
            // as MobileArtikelWithLagerbestandInfoDto and returned as Artikel.
            var query = "artikel?artikelSpeicher=" + Encode(artikelSpeicher);
            return await GetListAsync<Artikel, MobileArtikelWithLagerbestandInfoDto>(cancellationToken, query).ConfigureAwait(false);
        }

        /// <summary>
        /// This is a paged free-text search, and with the defaults it asks for the first five hits;
        /// keyword "abc", start 10 and length 5 give artikel?searchKeyWord=&lt;encoded
        /// abc&gt;&amp;start=10&amp;length=5.
        /// </summary>
        public async Task<List<Artikel>> FindArtikelBySearchKeyWordAsync(CancellationToken cancellationToken, string searchKeyWord, int start = 0, int length = 5)
        {
            var query = $"artikel?searchKeyWord={Encode(searchKeyWord)}&start={start}&length={length}";
            return await GetListAsync<Artikel, MobileArtikelWithLagerbestandInfoDto>(cancellationToken, query).ConfigureAwait(false);
        }

        /// <summary>
        /// Lists the open articles of one order, with an optional keyword filter; the order id sits
        /// in the path and paging always goes in the query string.
        /// </summary>
        public async Task<List<ArtikelFromBestellung>> FindAllOpenArtikelFromBestellungAsync(CancellationToken cancellationToken, int bestellungId, string searchKeyWord = null, int start = 0, int length = 5)
        {
            var query = $"artikel/bestellung/{bestellungId}";
            // IsNullOrWhiteSpace treats null, empty and blank keywords alike, so a keyword made
            // only of spaces is dropped rather than sent; for bestellungId 12, no keyword, start 0
            // and length 5 the route is artikel/bestellung/12?start=0&length=5.
            if (!string.IsNullOrWhiteSpace(searchKeyWord))
            {
                query += $"?searchKeyWord={Encode(searchKeyWord)}&start={start}&length={length}";
            }
            else
            {
                query += $"?start={start}&length={length}";
            }

            return await GetListAsync<ArtikelFromBestellung, MobileArtikelFromBestellungDto>(cancellationToken, query).ConfigureAwait(false);
        }

        /// <summary>
        /// Builds the query the same way as the per-order method, but the path holds a supplier id
        /// instead of an order id; the whitespace rule and the paging parameters behave the same.
        /// </summary>
        public async Task<List<ArtikelFromBestellung>> FindAllOpenArtikelFromOpenBestellungenByLieferantenAsync(CancellationToken cancellationToken, int lieferantId, string searchKeyWord = null, int start = 0, int length = 5)
        {
            var query = $"artikel/bestellung/lieferant/{lieferantId}";
            if (!string.IsNullOrWhiteSpace(searchKeyWord))
            {
                query += $"?searchKeyWord={Encode(searchKeyWord)}&start={start}&length={length}";
            }
            else
            {
                query += $"?start={start}&length={length}";
            }

            return await GetListAsync<ArtikelFromBestellung, MobileArtikelFromBestellungDto>(cancellationToken, query).ConfigureAwait(false);
        }

        /// <summary>
        /// The flat ArtikelWarehoused rows from the server are handed to
        /// ArtikelMitEinlagerungen.GroupArtikelMitEinlagerungen, which builds the returned list;
        /// start and length page the server rows, not the grouped entries.
        /// </summary>
        public async Task<List<ArtikelMitEinlagerungen>> FindAllWarehousedArtikelFromBestellungAsync(CancellationToken cancellationToken, int bestellungId, int start = 0, int length = 5)
        {
            var query = $"artikel/bestellung/{bestellungId}/warehoused?start={start}&length={length}";
            var result = await GetListAsync<ArtikelWarehoused, MobileArtikelWarehousedDto>(cancellationToken, query).ConfigureAwait(false);

            // A null result from GetListAsync is returned as null instead of being grouped, so
            // callers see either null or a grouped list, which may be empty.
            return result != null ? ArtikelMitEinlagerungen.GroupArtikelMitEinlagerungen(result) : null;
        }

        public async Task<List<ArtikelMitEinlagerungen>> FindAllWarehousedArtikelFromOpenBestellungenByLieferantenAsync(CancellationToken cancellationToken, int lieferantenId, int start = 0, int length = 5)
        {
            // Like the per-order variant, this route sends start and length, so the server returns
            // the requested page.
            var query = $"artikel/bestellung/lieferant/{lieferantenId}/warehoused?start={start}&length={length}";
            // Grouping and null handling are the same as in the per-order warehoused method.
            var result = await GetListAsync<ArtikelWarehoused, MobileArtikelWarehousedDto>(cancellationToken, query).ConfigureAwait(false);

            return result != null ? ArtikelMitEinlagerungen.GroupArtikelMitEinlagerungen(result) : null;
        }

        /// <summary>
        /// Lists the article stock on one warehouse place, with an optional keyword filter.
        /// </summary>
        public async Task<List<ArtikelAufPlatzMitMhdChargen>> GetAllArtikelAufWarenLagerPlatzAsync(CancellationToken cancellationToken, int platzId, string searchKeyWord = null, int start = 0, int length = 5)
        {
            var query = $"artikel/warenlagerplatz/{platzId}";
            if (!string.IsNullOrWhiteSpace(searchKeyWord))
            {
                query += $"?searchKeyWord={Encode(searchKeyWord)}&start={start}&length={length}";
            }
            else
            {
                query += $"?start={start}&length={length}";
            }

            var result = await GetListAsync<ArtikelAufWarenLagerPlatzItem, MobileArtikelAufWarenLagerPlatzItem>(cancellationToken, query).ConfigureAwait(false);

            // The first type argument of GroupArtikelMitMhdChargeInfos matches the returned
            // element type and the second matches the row type, so ArtikelAufWarenLagerPlatzItem
            // rows become ArtikelAufPlatzMitMhdChargen entries.
            return result != null ? ArtikelAufPlatzMitMhdChargen.GroupArtikelMitMhdChargeInfos<ArtikelAufPlatzMitMhdChargen, ArtikelAufWarenLagerPlatzItem>(result) : null;
        }

        /// <summary>
        /// Returns one object rather than a list; the article id goes in the path and the place is
        /// given by its name, encoded, as the warenlagerplatz parameter.
        /// </summary>
        public async Task<PlatzAndArtikelMitMhdChargen> GetArtikelByIdAndLagerplatzAsync(CancellationToken cancellationToken, int artikelId, string lagerplatzName)
        {
            var query = $"artikel/{artikelId}?warenlagerplatz={Encode(lagerplatzName)}";
            return await GetObjectAsync<PlatzAndArtikelMitMhdChargen, MobilePlatzAndArtikelMitMhdChargenDto>(cancellationToken, query).ConfigureAwait(false);
        }

        public async Task<List<ArtikelWithZustandAufWarenLagerPlatzItem>> GetAllArtikelWithZustandAufWarenLagerPlatzAsync(CancellationToken cancellationToken, int platzId,
            string searchKeyWord = null, int start = 0, int length = 5)
        {
            // The paging parameters come first here and searchKeyWord is appended last; only this
            // order differs from the sibling keyword methods, and a blank keyword is again left
            // out.
            var query = string.IsNullOrWhiteSpace(searchKeyWord) ?
                $"artikel/zustand/warenlagerplatz/{platzId}?start={start}&length={length}" :
                $"artikel/zustand/warenlagerplatz/{platzId}?start={start}&length={length}&searchKeyWord={Encode(searchKeyWord)}";
            var result = await GetListAsync<ArtikelWithZustandAufWarenLagerPlatzItem, MobileArtikelWithZustandAufWarenLagerPlatzItem>(cancellationToken, query).ConfigureAwait(false);

            // The row type is passed as both type arguments, so the grouped list keeps
            // ArtikelWithZustandAufWarenLagerPlatzItem as its element type instead of switching to
            // ArtikelAufPlatzMitMhdChargen.
            return result != null ? ArtikelAufPlatzMitMhdChargen.GroupArtikelMitMhdChargeInfos<ArtikelWithZustandAufWarenLagerPlatzItem, ArtikelWithZustandAufWarenLagerPlatzItem>(result) : null;
        }

        /// <summary>
        /// The contents of a box place are fetched one page at a time, with no keyword filter, and
        /// returned without grouping.
        /// </summary>
        public async Task<List<ArtikelInBox>> GetAllArtikelInBoxAsync(CancellationToken cancellationToken, int platzId, int start = 0, int length = 5)
        {
            var query = $"artikel/boxplatz/{platzId}?start={start}&length={length}";
            return await GetListAsync<ArtikelInBox, MobileArtikelInBox>(cancellationToken, query).ConfigureAwait(false);
        }

        /// <summary>
        /// All detail entries of one article come back as a flat list; ChangeArtikelDetailsAsync
        /// posts to this same route.
        /// </summary>
        public async Task<List<ArtikelDetail>> GetAllArtikelDetailsAsync(CancellationToken cancellationToken, int artikelId)
        {
            var query = $"artikel/{artikelId}/details";
            return await GetListAsync<ArtikelDetail, MobileArtikelDetailDto>(cancellationToken, query).ConfigureAwait(false);
        }

        public async Task<List<ArtikelAufNachschubliste>> GetAllArtikelAufNachschublisteAsync(CancellationToken cancellationToken, NachschublisteType type, int startplatz, NachschubSortierung sortierung, SortDirection direction, bool fifo, bool mhd)
        {
            // Enums are cast to int and bools print as True or False; for example, type 1,
            // startplatz 7, sort 2, direction 0, fifo true and mhd false give
            // artikel/nachschubliste/1/startplatz/7?sort=2&direction=0&fifo=True&mhd=False.
            var query = $"artikel/nachschubliste/{(int)type}/startplatz/{startplatz}?sort={(int)sortierung}&direction={(int)direction}&fifo={fifo}&mhd={mhd}";
            var result = await GetListAsync<ArtikelAufNachschubliste, MobileArtikelAufNachschubliste>(cancellationToken, query).ConfigureAwait(false);

            // Replenishment rows are grouped with the same helper as the place listings, again
            // keeping the row type as the result type; a null result stays null.
            return result != null ? ArtikelAufPlatzMitMhdChargen.GroupArtikelMitMhdChargeInfos<ArtikelAufNachschubliste, ArtikelAufNachschubliste>(result) : null;
        }

        /// <summary>
        /// Works like FindArtikelByArtikelSpeicherAsync, but the path limits the search to one
        /// supplier; lieferantKey is an int and goes in without Encode.
        /// </summary>
        public async Task<List<Artikel>> FindLieferantenArtikelAsync(CancellationToken cancellationToken, int lieferantKey, string artikelSpeicher)
        {
            var query = $"artikel/lieferant/{lieferantKey}?artikelSpeicher={Encode(artikelSpeicher)}";
            return await GetListAsync<Artikel, MobileArtikelWithLagerbestandInfoDto>(cancellationToken, query).ConfigureAwait(false);
        }

        /// <summary>
        /// Changes the given <see cref="ArtikelDetail"/>.
        /// </summary>
        /// <param name="cancellationToken">The <see cref="CancellationToken"/>.</param>
        /// <param name="artikelId">The artikel id.</param>
        /// <param name="artikelDetail">The <see cref="ArtikelDetail"/>.</param>
        /// <param name="identifier">The identifier.</param>
        public async Task ChangeArtikelDetailsAsync(CancellationToken cancellationToken, int artikelId, ArtikelDetail artikelDetail, Guid identifier)
        {
            var query = $"artikel/{artikelId}/details";

            // The two string type arguments take the place of the response types, and the awaited
            // result is discarded, so callers get no data back; the identifier is passed through
            // unchanged.
            await PostObjectAsync<ArtikelDetail, MobileArtikelDetailDto, string, string>(cancellationToken, query, artikelDetail, identifier, false).ConfigureAwait(false);
        }

        /// <summary>
        /// Gets the Artikel which may be removed from the inventur with the given inventur id.
        /// </summary>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <param name="inventurId">The inventur id.</param>
        /// <param name="start">The start position.</param>
        /// <param name="length">The length. Default is 5.</param>
        /// <returns>The Artikel.</returns>
        public async Task<List<BuchenArtikel>> GetAusbuchenArtikelAsync(CancellationToken cancellationToken, int inventurId, int start = 0, int length = 5)
        {
            var query = $"artikel/inventur/{inventurId}/ausbuchen?start={start}&length={length}";
            return await GetListAsync<BuchenArtikel, MobileBuchenArtikelDto>(cancellationToken, query).ConfigureAwait(false);
        }

        /// <summary>
        /// Gets the Artikel which may be added to the inventur with the given inventur id.
        /// </summary>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <param name="inventurId">The inventur id.</param>
        /// <param name="start">The start position.</param>
        /// <param name="length">The length. Default is 5.</param>
        /// <returns>The Artikel.</returns>
        public async Task<List<BuchenArtikel>> GetEinbuchenArtikelAsync(CancellationToken cancellationToken, int inventurId, int start = 0, int length = 5)
        {
            // This route differs from the ausbuchen route only in its last path segment, and both
            // read MobileBuchenArtikelDto rows into BuchenArtikel.
            var query = $"artikel/inventur/{inventurId}/einbuchen?start={start}&length={length}";
            return await GetListAsync<BuchenArtikel, MobileBuchenArtikelDto>(cancellationToken, query).ConfigureAwait(false);
        }

        /// <summary>
        /// Unlike the other paged methods, start and length have no defaults here, so every caller
        /// must give the page; keyword handling follows the same whitespace rule.
        /// </summary>
        public async Task<List<ArtikelWithRetourenStatus>> FindAllArtikelFromAuftragAsync(CancellationToken cancellationToken, int auftragId, string searchKeyword, int start, int length)
        {
            var query = $"artikel/auftrag/{auftragId}";
            if (!string.IsNullOrWhiteSpace(searchKeyword))
            {
                query += $"?searchKeyWord={Encode(searchKeyword)}&start={start}&length={length}";
            }
            else
            {
                query += $"?start={start}&length={length}";
            }

            var result = await GetListAsync<ArtikelFromAuftragWithRetourenStatus, MobileArtikelFromAuftragWithRetourenStatusDto>(cancellationToken, query).ConfigureAwait(false);

            // ArtikelFromAuftragWithRetourenStatus rows are regrouped by
            // ArtikelWithRetourenStatus.GroupArtikelMitRetourenStatus into the returned element
            // type, and a null result passes through as null.
            return result != null ? ArtikelWithRetourenStatus.GroupArtikelMitRetourenStatus(result) : null;
        }

        /// <summary>
        /// Gets the <see cref="ArtikelSubsetPositionDefinition"/> for the given <paramref name="artikelId"/>.
        /// </summary>
        /// <param name="cancellationToken">The <see cref="CancellationToken"/>.</param>
        /// <param name="artikelId">The artikel id.</param>
        /// <returns>The <see cref="ArtikelSubsetPositionDefinition"/>.</returns>
        public async Task<ArtikelSubsetPositionDefinition> GetTeilmengenDefinitionAsync(CancellationToken cancellationToken, int artikelId)
        {
            var query = $"artikel/{artikelId}/subsetdefinition";
            return await GetObjectAsync<ArtikelSubsetPositionDefinition, MobileArtikelSubsetPositionDefinitionDto>(cancellationToken, query).ConfigureAwait(false);
        }

        /// <summary>
        /// Gets the validated values with calculated part for the given <paramref name="request"/>.
        /// </summary>
        /// <param name="cancellationToken">The <see cref="CancellationToken"/>.</param>
        /// <param name="artikelId">The artikel id.</param>
        /// <param name="request">The <see cref="ArtikelSubsetCalculationRequest"/>.</param>
        /// <param name="identifier">The identifier.</param>
        /// <returns>The <see cref="ArtikelSubsetCalculationResponse"/>.</returns>
        public async Task<ArtikelSubsetCalculationResponse> CalculateTeilmengenValuesAsync(CancellationToken cancellationToken, int artikelId, ArtikelSubsetCalculationRequest request, Guid identifier)
        {
            var query = $"artikel/{artikelId}/subsetcalculation";
            // Unlike ChangeArtikelDetailsAsync, this post maps the server's
            // MobileArtikelSubsetCalculationResponseDto answer into
            // ArtikelSubsetCalculationResponse and returns it.
            return await PostObjectAsync<ArtikelSubsetCalculationRequest, MobileArtikelSubsetCalculationRequestDto, ArtikelSubsetCalculationResponse, MobileArtikelSubsetCalculationResponseDto>(cancellationToken, query, request, identifier, false).ConfigureAwait(false);
        }

        /// <summary>
        /// Gets the <see cref="ArtikelSubsetStock"/>
        /// </summary>
        /// <param name="cancellationToken">The <see cref="CancellationToken"/>. </param>
        /// <param name="artikelId">The artikel id.</param>
        /// <param name="lagerPlatzId">The lager platz id.</param>
        /// <param name="teilmengenNummer">The teilmengen nummer.</param>
        /// <returns>The <see cref="ArtikelSubsetStock"/>.</returns>
        public async Task<ArtikelSubsetStock> GetTeilmengenBestandAsync(CancellationToken cancellationToken, int artikelId, int lagerPlatzId, string teilmengenNummer)
        {
            // Both filters go in the query string: the place id as platzId and the subset number,
            // encoded, as subsetNumber.
            var query = $"artikel/{artikelId}/subsetstock?platzId={lagerPlatzId}&subsetNumber={Encode(teilmengenNummer)}";
            return await GetObjectAsync<ArtikelSubsetStock, MobileArtikelSubsetStockDto>(cancellationToken, query).ConfigureAwait(false);
        }

        public async Task<List<AuftragSubsetStockValue>> GetTeilmengeFromAuftragAsync(CancellationToken cancellationToken, int auftragPosId)
        {
            // The lookup uses only an order position id, so the route carries no article id, and
            // the result is a list of stock values.
            var query = $"artikel/subsetstock?auftragPosId={auftragPosId}";
            return await GetListAsync<AuftragSubsetStockValue, MobileAuftragSubsetStockValueDto>(cancellationToken, query).ConfigureAwait(false);
        }
    }
}
