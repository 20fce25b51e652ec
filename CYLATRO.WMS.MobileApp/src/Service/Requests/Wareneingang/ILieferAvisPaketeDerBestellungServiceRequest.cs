/*
 * Describes a request typed through IServiceListRequest with LieferAvisPaket, scoped by an integer
 * BestellungId together with a Query string.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.LieferAvis;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang
{
    public interface ILieferAvisPaketeDerBestellungServiceRequest : IServiceListRequest<LieferAvisPaket>
    {
        int BestellungId { get; set; }
        string Query { get; set; }
    }
}
