/*
 * Describes a request typed through IServiceListRequest with NachschubProduktionArtikel, using the
 * same Key and Typ pair as the Bereiche request plus an integer BoxId.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Picklisten.Nachschub;

namespace CYLATRO.WMS.MobileApp.Service.Requests.NachschubProduktion
{
    public interface IGetNachschubProduktionPositionenServiceRequest : IServiceListRequest<NachschubProduktionArtikel>
    {
        int Key { get; set; }
        NachschubSearchResultType Typ { get; set; }
        int BoxId { get; set; }
    }
}
