/*
 * Lists the return reasons available for one article. The caller sets ArtikelId, and
 * FetchListAsync asks the condition service for them in a single call.
 */
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Zustand;
namespace CYLATRO.WMS.MobileApp.Service.Requests.Retoure
{
    public class FindReturnReasonServiceRequest : ServiceListRequest<ReturnReason>, IFindReturnReasonServiceRequest
    {
        public FindReturnReasonServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public int ArtikelId { get; set; }

        protected override async Task<System.Collections.Generic.List<ReturnReason>> FetchListAsync(int offset,
            int limit)
        {
            // The offset and limit arguments are not used, so the complete list comes back on
            // every fetch.
            return await GetService<IZustandService>()
                .FindReturnReasonAsync(CancellationTokenSource.Token, ArtikelId);
        }
    }
}
