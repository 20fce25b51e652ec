/*
 * Describes a request typed through IServiceListRequest with LieferAvisPaket, scoped by an integer
 * LieferantId together with a Query string.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.LieferAvis;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang
{
    public interface ILieferAvisPaketeDesLieferantenServiceRequest : IServiceListRequest<LieferAvisPaket>
    {
        int LieferantId { get; set; }
        string Query { get; set; }
    }
}
