/*
 * Describes a request typed through IServiceObjectRequest with Nachschubliste, whose only
 * parameter is a NachschublisteType.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Nachschub
{
    public interface IGetNachschublisteMengeServiceRequest : IServiceObjectRequest<Nachschubliste>
    {
        NachschublisteType NachschublisteType { get; set; }
    }
}
