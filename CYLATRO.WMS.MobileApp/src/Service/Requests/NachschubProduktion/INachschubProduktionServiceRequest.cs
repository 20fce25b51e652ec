/*
 * Describes a request typed through IServiceListRequest with NachschubProduktionArtikel. It
 * carries the Key, Typ and BoxId of the positions request, plus an ArtikelInfo and a
 * ZielWarelagerPlatz string.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Picklisten.Nachschub;

namespace CYLATRO.WMS.MobileApp.Service.Requests.NachschubProduktion
{
    public interface INachschubProduktionServiceRequest : IServiceListRequest<NachschubProduktionArtikel>
    {
        NachschubProduktionArtikelInfo ArtikelInfo { get; set; }
        int Key { get; set; }
        NachschubSearchResultType Typ { get; set; }
        int BoxId { get; set; }
        string ZielWarelagerPlatz { get; set; }
    }
}
