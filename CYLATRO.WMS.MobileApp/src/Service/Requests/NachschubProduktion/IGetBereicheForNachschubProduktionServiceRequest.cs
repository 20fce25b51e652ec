/*
 * Describes a request typed through IServiceListRequest with BereichForNachschubProduktion,
 * selected by an integer Key together with a NachschubSearchResultType named Typ.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Picklisten.Nachschub;

namespace CYLATRO.WMS.MobileApp.Service.Requests.NachschubProduktion
{
    public interface IGetBereicheForNachschubProduktionServiceRequest : IServiceListRequest<BereichForNachschubProduktion>
    {
        int Key { get; set; }
        NachschubSearchResultType Typ { get; set; }
    }
}
