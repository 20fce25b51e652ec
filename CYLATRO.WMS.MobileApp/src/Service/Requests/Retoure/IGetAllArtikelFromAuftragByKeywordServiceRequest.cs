
/*
 * No members; a distinct type with the contract of IGetAllArtikelFromAuftragServiceRequest.
 */
namespace CYLATRO.WMS.MobileApp.Service.Requests.Retoure
{
    public interface IGetAllArtikelFromAuftragByKeywordServiceRequest : IGetAllArtikelFromAuftragServiceRequest
    {
    }
}
