/*
 * Describes a request that joins IFindArtikelByArtikelSpeicherServiceRequest and
 * IServiceGroupListRequest, both over ArtikelWithRetourenStatus, and adds an integer AuftragId.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Retoure
{
    public interface IGetAllArtikelFromAuftragServiceRequest : IFindArtikelByArtikelSpeicherServiceRequest<ArtikelWithRetourenStatus>, IServiceGroupListRequest<ArtikelWithRetourenStatus>
    {
        int AuftragId { get; set; }
    }
}
