/*
 * Describes a request typed through IServiceListRequest with ReturnReason, whose only parameter is
 * an ArtikelId.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Zustand;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Retoure
{
    public interface IFindReturnReasonServiceRequest : IServiceListRequest<ReturnReason>
    {
        int ArtikelId { get; set; }
    }
}
