/*
 * Searches for orders (Auftrag) that a return can be booked against, one page at a time. The
 * caller sets the keyword, match mode and search types. FetchListAsync forwards them together with
 * the offset and limit supplied by the base list request.
 */
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Auftrag;
using CYLATRO.WMS.MobileApp.Model.Info;
namespace CYLATRO.WMS.MobileApp.Service.Requests.Retoure
{
    public class AuftragForRetoureServiceRequest :  ServiceListRequest<Auftrag>, IAuftragForRetoureServiceRequest
    {
        public AuftragForRetoureServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
            // Turns on the base list request's append mode for this request.
            IsAppendEnabled = true;
            // Page size of 10, handed to FetchListAsync as its limit argument.
            Limit = 10;
        }
        
        public string SearchKeyWord { get; set; }
        public InfoSearchMatch Match { get; set; }
        /// <summary>
        /// Array of search types passed to the service as is. Null or empty arrays are not checked
        /// here.
        /// </summary>
        public InfoSearchType[] Types { get; set; }

        protected override async Task<System.Collections.Generic.List<Auftrag>> FetchListAsync(int offset,
            int limit)
        {
            // Unlike most requests here, offset and limit are passed through, so the service does
            // the paging.
            return await GetService<IRetoureService>()
                .GetAuftraegeForRetoureAsync
                (
                    CancellationTokenSource.Token,
                    SearchKeyWord, 
                    Match, 
                    Types, 
                    offset, 
                    limit
                );
        }
    }
}
