/*
 * Fetches one PlatzAndArtikelMitMhdChargen by ArtikelId and PlatzName through IArtikelService, and
 * both inputs are plain properties that must be set before the fetch, since changing them signals
 * nothing.
 */
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using IServiceProvider = CYLATRO.MobileApp.Shared.Core.IServiceProvider;

namespace CYLATRO.WMS.MobileApp.Service.Requests
{
    public class GetArtikelByIdAndLagerplatzAsync : ServiceObjectRequest<PlatzAndArtikelMitMhdChargen>, IGetArtikelByIdAndLagerplatzAsync
    {
        public GetArtikelByIdAndLagerplatzAsync(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public int ArtikelId { get; set; }

        public string PlatzName { get; set; }

        /// <summary>
        /// Returns the service task directly without awaiting it.
        /// </summary>
        protected override Task<PlatzAndArtikelMitMhdChargen> FetchObjectAsync()
        {
            return GetService<IArtikelService>().GetArtikelByIdAndLagerplatzAsync(CancellationTokenSource.Token, ArtikelId, PlatzName);
        }
    }
}
