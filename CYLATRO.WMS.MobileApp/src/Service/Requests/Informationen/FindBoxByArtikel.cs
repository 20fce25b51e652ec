using System.Collections.Generic;
using System.Threading.Tasks;

using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Informationen
{
    /// <inheritdoc cref="IFindBoxByArtikel" />
    public class FindBoxByArtikel : ServiceListRequest<BoxPlatzArtikel>, IFindBoxByArtikel
    {
        /// <inheritdoc />
        public FindBoxByArtikel(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        /// <inheritdoc />
        public int ArtikelId { get; set; }

        /// <inheritdoc />
        protected override async Task<List<BoxPlatzArtikel>> FetchListAsync(int offset, int limit)
            => await GetService<IBoxPlatzService>().FindBoxByArtikelAsync(CancellationTokenSource.Token, ArtikelId);
    }
}
