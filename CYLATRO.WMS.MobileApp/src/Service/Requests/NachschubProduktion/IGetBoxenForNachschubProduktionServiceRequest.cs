/*
 * Describes a request typed through IServiceListRequest with BoxForNachschubProduktion, whose
 * single parameter is an integer Key.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Picklisten.Nachschub;

namespace CYLATRO.WMS.MobileApp.Service.Requests.NachschubProduktion
{
    public interface IGetBoxenForNachschubProduktionServiceRequest : IServiceListRequest<BoxForNachschubProduktion>
    {
        int Key { get; set; }
    }
}
