/*
 * Lists the conditions (Zustand) that can be chosen when returning a given article. ArtikelId is
 * the only input, and FetchListAsync forwards it to the condition service.
 */
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Zustand;
namespace CYLATRO.WMS.MobileApp.Service.Requests.Retoure
{
    public class FindZustandForRetoureByArtikel :  ServiceListRequest<Zustand>, IFindZustandForRetoureByArtikel
    {
        public FindZustandForRetoureByArtikel(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }
        public int ArtikelId { get; set; }

        protected override async Task<System.Collections.Generic.List<Zustand>> FetchListAsync(int offset, int limit)
        {
            // Paging arguments are ignored. The service's whole list is the result of every fetch.
            return await GetService<IZustandService>()
                .FindZustandForRetoureByArtikelAsync(CancellationTokenSource.Token, ArtikelId);
        }
    }
}
