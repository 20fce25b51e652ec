/*
 * Wraps the server's storage-location endpoints under "warenlagerplatz". It covers lookup by id or
 * name, paged proposals of empty or assigned places for an article, and picking carts. It also
 * handles inventory and article listings, transfer and goods-receipt places, and alternative
 * places for a pick-list position. Every call builds a URL and goes through GetObjectAsync or
 * GetListAsync of the RestClientService base. Four list methods do not return the server list as
 * is. They pass the flat rows to
 * GroupedWarenLagerPlatzArtikelWithMhdCharge.GroupArtikelMitMhdChargeInfos, typed with the element
 * type the caller receives. Paged methods default to start 0 and length 10.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Picklisten;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using IServiceProvider = CYLATRO.MobileApp.Shared.Core.IServiceProvider;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    public class LagerPlatzService : RestClientService, ILagerPlatzService
    {
        public LagerPlatzService(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {

        }

        /// <summary>
        /// Fetches the full info object for one place by its numeric id in the path.
        /// </summary>
        public Task<WarenLagerPlatzAllInfo> GetLagerPlatzByIdAsync(CancellationToken cancellationToken, int lagerplatzId)
        {
            string requestUrl = $"warenlagerplatz/{lagerplatzId}";
            return GetObjectAsync<WarenLagerPlatzAllInfo, MobileWarenLagerPlatzAllInfoDto>(cancellationToken, requestUrl);
        }

        public Task<WarenLagerPlatz> FindLagerPlatzAsync(CancellationToken cancellationToken, string name, bool checkActive = true)
        {
            // The name goes through Encode. checkActive is interpolated as a bool, so it appears
            // as "True" or "False", defaulting to "True".
            string requestUrl = $"warenlagerplatz?name={Encode(name)}&checkActive={checkActive}";
            return GetObjectAsync<WarenLagerPlatz, MobileWarenLagerPlatzDto>(cancellationToken, requestUrl);
        }

        public Task<WarenLagerPlatz> FindLagerPlatzMitBestandAsync(CancellationToken cancellationToken, string name)
        {
            // A separate "bestand" path returns the same WarenLagerPlatz type, looked up by
            // encoded name.
            string requestUrl = $"warenlagerplatz/bestand?name={Encode(name)}";
            return GetObjectAsync<WarenLagerPlatz, MobileWarenLagerPlatzDto>(cancellationToken, requestUrl);
        }

        public Task<List<EmptyWarenLagerPlatzVorschlag>> GetAllEmptyWarenLagerPlatzAsync(CancellationToken cancellationToken, int artikelId, int start = 0, int length = 10, bool attendSort = false)
        {
            // attendSort is interpolated directly, giving "attendSort=False" by default. Start and
            // length page through the proposals for the article.
            var requestUrl = $"warenlagerplatz/empty/artikel/{artikelId}?start={start}&length={length}&attendSort={attendSort}";
            return GetListAsync<EmptyWarenLagerPlatzVorschlag, MobileWarenLagerPlatzVorschlagDto>(cancellationToken, requestUrl);
        }

        public async Task<List<AssignedWarenLagerPlatzVorschlag>> GetAllAssignedWarenLagerPlatzAsync(
            CancellationToken cancellationToken, int artikelId, int start = 0, int length = 10)
        {
            var requestUrl = $"warenlagerplatz/assigned/artikel/{artikelId}?start={start}&length={length}";
            // The server rows carry MHD and charge details per row. They are fetched as
            // AssignedWarenLagerPlatzVorschlagWithMhdCharge before being grouped.
            var warenLagerPlatzArtikelWithMhdCharges = await GetListAsync<AssignedWarenLagerPlatzVorschlagWithMhdCharge, MobileAssignedWarenLagerPlatzVorschlagDto>(cancellationToken, requestUrl);

            // The grouping helper is generic over the result type. Here it produces
            // AssignedWarenLagerPlatzVorschlag items, so the returned list is the grouped list and
            // not the raw server rows.
            return GroupedWarenLagerPlatzArtikelWithMhdCharge
                .GroupArtikelMitMhdChargeInfos<AssignedWarenLagerPlatzVorschlag>(warenLagerPlatzArtikelWithMhdCharges);
        }

        public Task<Kommissionierwagen> GetKommissionierwagenByNameAsync(CancellationToken cancellationToken, string name)
        {
            // The same path without a name query is used by GetAllKommissionierwagenAsync to list
            // every cart.
            string requestUrl = $"warenlagerplatz/kommissionierwagen?name={Encode(name)}";
            return GetObjectAsync<Kommissionierwagen, MobileKommissionierwagenDto>(cancellationToken, requestUrl);
        }

        public Task<List<Kommissionierwagen>> GetAllKommissionierwagenAsync(CancellationToken cancellationToken)
        {
            string requestUrl = "warenlagerplatz/kommissionierwagen";
            return GetListAsync<Kommissionierwagen, MobileKommissionierwagenDto>(cancellationToken, requestUrl);
        }

        public Task<List<WarenLagerPlatzInventur>> GetAllWarenLagerPlatzByInventurAsync(CancellationToken cancellationToken, int inventurId, int start = 0, int length = 10)
        {
            // Pages through the places belonging to one inventory, with the inventory id in the
            // path.
            string requestUrl = $"warenlagerplatz/inventur/{inventurId}?start={start}&length={length}";
            return GetListAsync<WarenLagerPlatzInventur, MobileWarenLagerPlatzInventurDto>(cancellationToken, requestUrl);
        }

        public async Task<List<GroupedWarenLagerPlatzArtikelWithMhdCharge>> GetAllWarenLagerPlatzByArtikelAsync(CancellationToken cancellationToken, int artikelId, int start = 0, int length = 10)
        {
            var requestUrl = $"warenlagerplatz/artikel/{artikelId}?start={start}&length={length}";
            // The rows are fetched flat and grouped into
            // GroupedWarenLagerPlatzArtikelWithMhdCharge. Paging applies to the server rows before
            // grouping.
            var warenLagerPlatzArtikelWithMhdCharges = await GetListAsync<WarenLagerPlatzArtikelWithMhdCharge, MobileWarenLagerPlatzArtikelWithMhdChargeDto>(cancellationToken, requestUrl);

            return GroupedWarenLagerPlatzArtikelWithMhdCharge
                .GroupArtikelMitMhdChargeInfos<GroupedWarenLagerPlatzArtikelWithMhdCharge>(warenLagerPlatzArtikelWithMhdCharges);
        }

        public Task<List<WarenLagerPlatzWithMenge>> GetAllUmlagerungsPlatzAsync(CancellationToken cancellationToken)
        {
            const string requestUrl = "warenlagerplatz/umlagerungsplatz";
            return GetListAsync<WarenLagerPlatzWithMenge, MobileWarenLagerPlatzWithMengeDto>(cancellationToken, requestUrl);
        }

        public Task<WarenLagerPlatzWithMenge> GetUmlagerungsPlatzAsync(CancellationToken cancellationToken, string name)
        {
            // Built by concatenation rather than interpolation. The encoded name selects one
            // transfer place from the same path that lists all of them.
            string requestUrl = "warenlagerplatz/umlagerungsplatz?name=" + Encode(name);
            return GetObjectAsync<WarenLagerPlatzWithMenge, MobileWarenLagerPlatzWithMengeDto>(cancellationToken, requestUrl);
        }

        public Task<List<WarenLagerPlatzWithMenge>> GetAllWarenEingangsPlatzAsync(CancellationToken cancellationToken)
        {
            const string requestUrl = "warenlagerplatz/wareneingang";
            return GetListAsync<WarenLagerPlatzWithMenge, MobileWarenLagerPlatzWithMengeDto>(cancellationToken, requestUrl);
        }

        public Task<WarenLagerPlatzWithMenge> GetWarenEingangsPlatzAsync(CancellationToken cancellationToken, string name)
        {
            // Same pattern as the transfer place lookup, but on the goods-receipt path.
            string requestUrl = "warenlagerplatz/wareneingang?name=" + Encode(name);
            return GetObjectAsync<WarenLagerPlatzWithMenge, MobileWarenLagerPlatzWithMengeDto>(cancellationToken, requestUrl);
        }

        public async Task<List<LagerPlatzForKommissionierung>> WarenLagerPlatzForKommissionierungAsync(CancellationToken cancellationToken, int picklistenPosId, int start, int length)
        {
            string requestUrl = $"warenlagerplatz/picklistenposition/{picklistenPosId}?start={start}&length={length}";
            // Alternative places for a pick-list position are fetched as flat rows. They are
            // grouped into LagerPlatzForKommissionierung items, paged by start and length.
            var lagerplaetze = await GetListAsync<AlternativWarenLagerPlatzForPickliste, MobileAlternativWarenLagerPlatzForPicklisteDto>(cancellationToken, requestUrl);
            return GroupedWarenLagerPlatzArtikelWithMhdCharge.GroupArtikelMitMhdChargeInfos<LagerPlatzForKommissionierung>(lagerplaetze);
        }

        public async Task<List<LagerPlatzForKommissionierung>> WarenLagerPlatzForKommissionierungByNameAsync(CancellationToken cancellationToken, int picklistenPosId, string name, int start, int length)
        {
            // Only the position id and the name are sent here. The name is interpolated without
            // Encode, and start and length do not appear in the URL.
            string requestUrl = $"warenlagerplatz/picklistenposition/{picklistenPosId}?name={name}";
            var lagerplaetze = await GetListAsync<AlternativWarenLagerPlatzForPickliste, MobileAlternativWarenLagerPlatzForPicklisteDto>(cancellationToken, requestUrl);
            // Grouped the same way as in the unfiltered lookup above.
            return GroupedWarenLagerPlatzArtikelWithMhdCharge.GroupArtikelMitMhdChargeInfos<LagerPlatzForKommissionierung>(lagerplaetze);
        }

        public Task<List<WarenLagerPlatzWithMenge>> GetWarenLagerPlatzWithSameMhdChargeAsync(CancellationToken cancellationToken, int artikelId, DateTime mhd, string charge, int start, int length)
        {
            // Shares the "warenlagerplatz/artikel/{id}" path with the article listing and adds mhd
            // and charge filters. The dots in the custom format are literal, so mhd is written as
            // two-digit day, two-digit month and four-digit year. The charge is interpolated as
            // given.
            string requestUrl = $"warenlagerplatz/artikel/{artikelId}?mhd={mhd:dd.MM.yyyy}&charge={charge}&start={start}&length={length}";
            return GetListAsync<WarenLagerPlatzWithMenge, MobileWarenLagerPlatzWithMengeDto>(cancellationToken, requestUrl);
        }
    }
}
