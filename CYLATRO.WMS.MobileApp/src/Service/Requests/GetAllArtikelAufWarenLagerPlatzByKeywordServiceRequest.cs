/*
 * Adds only the keyword-search interface to the place-based article listing, while fetching,
 * paging and SearchKeyword all come unchanged from GetAllArtikelAufWarenLagerPlatzServiceRequest.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;
using IServiceProvider = CYLATRO.MobileApp.Shared.Core.IServiceProvider;

namespace CYLATRO.WMS.MobileApp.Service.Requests
{
    public class GetAllArtikelAufWarenLagerPlatzByKeywordServiceRequest : GetAllArtikelAufWarenLagerPlatzServiceRequest, IGetAllArtikelAufWarenLagerPlatzByKeywordServiceRequest
    {
        public GetAllArtikelAufWarenLagerPlatzByKeywordServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }
    }
}
