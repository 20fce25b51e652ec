/*
 * Runs a combined search over in-memory articles, storage places and box places, filling only the
 * lists whose InfoSearchType was requested and paging each list separately. The whole search runs
 * inside DelayedTaskAsync with the caller's token. A search that finds nothing in any requested
 * list ends in a localized NotFoundException.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Info;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service;
using IServiceProvider = CYLATRO.MobileApp.Shared.Core.IServiceProvider;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
    public class InfoService : Service, IInfoService
    {
        public InfoService(IServiceProvider serviceProvider, ISettingsData settingsData, ILocalizationProvider localizationProvider) : base(serviceProvider, settingsData, localizationProvider)
        {
        }

        public async Task<InfoSearchResult> SearchAsync(CancellationToken cancellationToken, InfoSearchType[] types, string query, InfoSearchMatch match, int start = 0, int length = 5)
        {
            return await DelayedTaskAsync(cancellationToken, () =>
            {
                var searchResult = new InfoSearchResult();

                if (types.Contains(InfoSearchType.Artikel))
                {
                    // start and length page each type on its own: with start 5 and length 5,
                    // matches six to ten are returned for articles and, separately, for each place
                    // list.
                    searchResult.Artikel = DataProvider.FindArtikelWithZustandByArtikelSpeicher(query, match).Skip(start).Take(length).ToList();
                }
                if (types.Contains(InfoSearchType.LagerPlatz))
                {
                    // A non-Exact match uses substring Contains and Exact uses Equals, and both
                    // compare case-sensitively. The Select only converts each
                    // WarenLagerPlatzForFake to a WarenLagerPlatz for the result list.
                    searchResult.LagerPlaetze = DataProvider.Lagerplaetze
                        .Where(l => match != InfoSearchMatch.Exact ? l.Name.Contains(query) : l.Name.Equals(query))
                        .Select<WarenLagerPlatzForFake, WarenLagerPlatz>(platz => platz)
                        .Skip(start).Take(length).ToList();
                }
                if (types.Contains(InfoSearchType.BoxPlatz))
                {
                    searchResult.BoxPlaetze = DataProvider.GetBoxenSearchResult(b => match != InfoSearchMatch.Exact ? b.Name.Contains(query) : b.Name.Equals(query))
                        .Skip(start).Take(length).ToList();
                }

                // A list that was not requested stays null and counts as empty, so an empty types
                // array also ends in this exception.
                if ((searchResult.Artikel == null || !searchResult.Artikel.Any()) && (searchResult.LagerPlaetze == null || !searchResult.LagerPlaetze.Any()) && (searchResult.BoxPlaetze == null || !searchResult.BoxPlaetze.Any()))
                    throw new NotFoundException(LocalizationProvider.Localize("RestClient_Error_NotFound"));

                return searchResult;
            });
        }
    }
}
