using System.Collections.Generic;
using System.Threading.Tasks;

using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Service.Requests.FreierWareneingang
{
    /// <inheritdoc cref="IFindLieferantenArtikelServiceRequest" />
    public class FindLieferantenArtikelServiceRequest : FindArtikelByArtikelSpeicherServiceRequest, IFindLieferantenArtikelServiceRequest
    {
        /// <inheritdoc />
        public FindLieferantenArtikelServiceRequest(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        /// <inheritdoc />
        public int LieferantKey { get; set; }

        /// <inheritdoc />
        protected override async Task<List<Artikel>> FetchListAsync(int offset, int limit)
            => await GetService<IArtikelService>().FindLieferantenArtikelAsync(CancellationTokenSource.Token, LieferantKey, SearchKeyword);
    }
}
