/*
 * Reads box places from the server and requests box swaps. Each method builds a route and calls
 * the inherited GetObjectAsync or GetListAsync to turn the server's transfer objects into box
 * place models. Only the name lookup passes a string through Encode; ids go into routes as
 * integers.
 */
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.BoxPlatz;
using CYLATRO.WMS.MobileApp.Data.Providers.Server;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.Result;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Result;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    public class BoxPlatzService : RestClientService, IBoxPlatzService
    {
        public BoxPlatzService(CYLATRO.MobileApp.Shared.Core.IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public async Task<List<BoxPlatzAllInfo>> GetBoxenInfoForLagerPlatzAsync(CancellationToken cancellationToken, int platzId)
        {
            // The route ends with a slash after the place id.
            var query = $"boxplatz/lagerplatz/{platzId}/";
            return await GetListAsync<BoxPlatzAllInfo, MobileBoxPlatzAllInfoDto>(cancellationToken, query).ConfigureAwait(false);
        }

        public async Task<BoxPlatzAllInfo> FindBoxByIdAsync(CancellationToken cancellationToken, int boxId)
        {
            var query = $"boxplatz/{boxId}";
            return await GetObjectAsync<BoxPlatzAllInfo, MobileBoxPlatzAllInfoDto>(cancellationToken, query).ConfigureAwait(false);
        }

        public async Task<BoxPlatz> FindBoxByNameAsync(CancellationToken cancellationToken, string name, int boxenPlatzId)
        {
            var query = $"boxplatz?name={Encode(name)}";
            // Only a positive place id narrows the name search, so 0 or a negative value searches
            // by name alone; name "B1" with id 3 gives boxplatz?name=<encoded B1>&platzId=3.
            if (boxenPlatzId > 0)
            {
                query = $"{query}&platzId={boxenPlatzId}";
            }
            return await GetObjectAsync<BoxPlatz, MobileBoxPlatzDto>(cancellationToken, query).ConfigureAwait(false);
        }

        public async Task<List<BoxPlatzArtikel>> FindBoxByArtikelAsync(CancellationToken cancellationToken, int artikelId)
        {
            var query = $"boxplatz/artikel/{artikelId}";
            return await GetListAsync<BoxPlatzArtikel, MobileBoxPlatzArtikelDto>(cancellationToken, query).ConfigureAwait(false);
        }

        /// <summary>
        /// Both box ids go into the path in argument order, and the answer is read as one
        /// BoxenTauschenResult through GetObjectAsync, the same call the read lookups use.
        /// </summary>
        public async Task<BoxenTauschenResult> BoxenTauschenAsync(CancellationToken cancellationToken, int firstBoxId, int secondBoxId)
        {
            var query = $"boxplatz/{firstBoxId}/{secondBoxId}/tauschen";
            return await GetObjectAsync<BoxenTauschenResult, MobileBoxenTauschenResultDto>(cancellationToken, query).ConfigureAwait(false);
        }
    }
}
