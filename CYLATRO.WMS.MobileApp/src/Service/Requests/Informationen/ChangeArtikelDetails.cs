/*
 * Sends changed details of one article to the article service, and nothing comes back. ArtikelId
 * and ArtikelDetail are read only when FetchDataAsync runs, so both must be set before the request
 * executes.
 */
using System.Threading.Tasks;

using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Informationen
{
    /// <inheritdoc cref="IChangeArtikelDetails" />
    public class ChangeArtikelDetails : ServiceRequest, IChangeArtikelDetails
    {
        /// <inheritdoc />
        public ChangeArtikelDetails(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        /// <inheritdoc />
        public int ArtikelId { get; set; }

        /// <inheritdoc />
        public ArtikelDetail ArtikelDetail { get; set; }

        protected override async Task FetchDataAsync()
        {
            var artikelService = GetService<IArtikelService>();
            // If no article service can be resolved, the call ends quietly: no change is sent and
            // no error is raised.
            if (artikelService is null)
            {
                return;
            }

            await artikelService.ChangeArtikelDetailsAsync(CancellationTokenSource.Token, ArtikelId, ArtikelDetail, RequestId);
        }
    }
}
