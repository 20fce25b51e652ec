using System.Collections.Generic;
using System.Threading.Tasks;

using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Informationen
{
    /// <inheritdoc cref="IFindArtikelDetails" />
    public class FindArtikelDetails : ServiceListRequest<ArtikelDetail>, IFindArtikelDetails
    {
        /// <inheritdoc />
        public FindArtikelDetails(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        /// <inheritdoc />
        public int ArtikelId { get; set; }

        /// <inheritdoc />
        protected override async Task<List<ArtikelDetail>> FetchListAsync(int offset, int limit)
            => await GetService<IArtikelService>().GetAllArtikelDetailsAsync(CancellationTokenSource.Token, ArtikelId);
    }
}
