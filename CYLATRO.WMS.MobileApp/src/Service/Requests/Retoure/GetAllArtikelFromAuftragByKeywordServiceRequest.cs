/*
 * Adds no behaviour of its own. It runs the order-article search unchanged and only exposes it
 * under its own interface.
 */
using CYLATRO.MobileApp.Shared.Core;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Retoure
{
    public class GetAllArtikelFromAuftragByKeywordServiceRequest : GetAllArtikelFromAuftragServiceRequest,
        IGetAllArtikelFromAuftragByKeywordServiceRequest
    {
        public GetAllArtikelFromAuftragByKeywordServiceRequest(IServiceProvider serviceProvider) : base(
            serviceProvider)
        {
        }
    }
}
