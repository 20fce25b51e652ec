/*
 * Describes a request typed through IServiceListRequest with LieferAvisPaket, whose only parameter
 * is a Query string.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.LieferAvis;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang
{
    public interface IFindLieferAvisPaketeServiceRequest : IServiceListRequest<LieferAvisPaket>
    {
        string Query { get; set; }
    }
}
