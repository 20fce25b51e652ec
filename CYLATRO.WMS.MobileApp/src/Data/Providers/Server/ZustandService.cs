/*
 * Looks up data about one article from "zustand" endpoints. It returns the article's conditions,
 * the conditions allowed for a return, and the return reasons. Each method formats the article id
 * into its own path and fetches a list, declared with a model and transfer type pair.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Zustand;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Zustand;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    public class ZustandService : RestClientService, IZustandService
    {
        public ZustandService(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public async Task<List<Zustand>> FindZustandByArtikelAsync(CancellationToken cancellationToken, int artikelId)
        {
            // For article 42 the path is "zustand/artikel/42".
            var restUri = string.Format("zustand/artikel/{0}", artikelId);
            return await GetListAsync<Zustand, MobileZustandDto>(cancellationToken, restUri);
        }

        public async Task<List<Zustand>> FindZustandForRetoureByArtikelAsync(CancellationToken cancellationToken, int artikelId)
        {
            // Differs from the general lookup only by the "retoure" segment, which gives the
            // conditions used for returns.
            var restUri = string.Format("zustand/retoure/artikel/{0}", artikelId);
            return await GetListAsync<Zustand, MobileZustandDto>(cancellationToken, restUri);
        }

        public async Task<List<ReturnReason>> FindReturnReasonAsync(CancellationToken cancellationToken, int artikelId)
        {
            var restUri = string.Format("zustand/grund/artikel/{0}", artikelId);
            // Reasons come back as ReturnReason models read through MobileRetoureGrundDto, not as
            // Zustand.
            return await GetListAsync<ReturnReason, MobileRetoureGrundDto>(cancellationToken, restUri);
        }
    }
}
