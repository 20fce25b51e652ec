/*
 * Loads the articles on a replenishment list, filtered and sorted by the properties the caller
 * sets before running. FetchListAsync forwards those settings to the article service in one call
 * and returns its list as the whole result.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
namespace CYLATRO.WMS.MobileApp.Service.Requests.Nachschub
{
    public class GetAllArtikelAufNachschublisteServiceRequest
        : ServiceListRequest<ArtikelAufNachschubliste>, IGetAllArtikelAufNachschublisteServiceRequest
    {
        public GetAllArtikelAufNachschublisteServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }
        public NachschublisteType Type { get; set; }
        public NachschubSortierung Sortierung { get; set; }
        public SortDirection Direction { get; set; }
        public bool FiFo { get; set; }
        public bool Mhd { get; set; }
        /// <summary>
        /// Forwarded as the second service argument, ahead of the sort field, sort direction and
        /// the FiFo and Mhd flags.
        /// </summary>
        public int StartPlatz { get; set; }

        protected override async Task<List<ArtikelAufNachschubliste>> FetchListAsync(int offset,
            int limit)
        {
            // The offset and limit arguments are not forwarded. Whatever paging the base list
            // request asks for, the service is called with the same settings and its full list is
            // returned.
            return await GetService<IArtikelService>()
                .GetAllArtikelAufNachschublisteAsync(CancellationTokenSource.Token, Type, StartPlatz, Sortierung, Direction, FiFo, Mhd);
        }
    }
}
