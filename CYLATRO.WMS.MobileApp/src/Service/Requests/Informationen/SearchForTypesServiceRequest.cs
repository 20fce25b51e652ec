/*
 * Searches articles, storage locations and boxes in one call to the info service and merges later
 * pages into a single result. The parameterless FetchObjectAsync loads the first page, and the
 * paged overload loads further ones. AppendObjectToResult adds each later page to Result, and
 * GetCountFromResult counts a page by its largest list: for example, 3 articles, 5 locations and
 * no boxes count as 5.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.Info;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Informationen
{
    /// <inheritdoc cref="ISearchForTypesServiceRequest" />
    public class SearchForTypesServiceRequest : ServiceObjectWithListRequest<InfoSearchResult>, ISearchForTypesServiceRequest
    {
        /// <inheritdoc />
        public SearchForTypesServiceRequest(CYLATRO.MobileApp.Shared.Core.IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
            // The first-page call hard-codes offset 0 and limit 5 to match this Limit, so changing
            // one does not change the other.
            Limit = 5;
            IsAppendEnabled = true;
        }

        /// <inheritdoc />
        public InfoSearchType[] Types { get; set; }

        /// <inheritdoc />
        public string Query { get; set; }

        /// <inheritdoc />
        public InfoSearchMatch Match { get; set; }

        /// <inheritdoc />
        protected override async Task<InfoSearchResult> FetchObjectAsync()
            => await GetService<IInfoService>().SearchAsync(CancellationTokenSource.Token, Types, Query, Match, 0, 5);

        /// <inheritdoc />
        protected override int GetCountFromResult(InfoSearchResult resultObject) =>
            Math.Max(Math.Max(resultObject?.Artikel?.Count ?? default(int),
                     resultObject?.LagerPlaetze?.Count ?? default(int)),
                     resultObject?.BoxPlaetze?.Count ?? default(int));

        /// <summary>
        /// Types, Query and Match are read fresh on every page call.
        /// </summary>
        protected override async Task<InfoSearchResult> FetchObjectAsync(int offset, int limit)
            => await GetService<IInfoService>().SearchAsync(CancellationTokenSource.Token, Types, Query, Match, offset, limit);

        protected override void AppendObjectToResult(InfoSearchResult resultObject)
        {
            // Holding LockObject keeps these AddRange calls from interleaving with other code that
            // locks on the same object around Result.
            lock (LockObject)
            {
                // A null list makes this comparison false, so a category that is missing or empty
                // in the page leaves Result unchanged.
                if (resultObject.Artikel?.Count > 0)
                {
                    Result.Artikel.AddRange(resultObject.Artikel);
                }

                if (resultObject.LagerPlaetze?.Count > 0)
                {
                    Result.LagerPlaetze.AddRange(resultObject.LagerPlaetze);
                }

                if (resultObject.BoxPlaetze?.Count > 0)
                {
                    Result.BoxPlaetze.AddRange(resultObject.BoxPlaetze);
                }
            }
        }
    }
}
