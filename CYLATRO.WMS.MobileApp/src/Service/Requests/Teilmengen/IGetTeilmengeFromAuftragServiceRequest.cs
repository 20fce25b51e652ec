/*
 * Describes a request typed through IServiceListRequest with AuftragSubsetStockValue, whose only
 * parameter is an AuftragPosId.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Teilmengen
{
    public interface IGetTeilmengeFromAuftragServiceRequest : IServiceListRequest<AuftragSubsetStockValue>
    {
        int AuftragPosId { get; set; }
    }
}
