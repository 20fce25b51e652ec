/*
 * Describes a request typed through IServiceListRequest with ArtikelAufNachschubliste. Its
 * properties set the NachschublisteType, a NachschubSortierung field with its SortDirection, FiFo
 * and Mhd flags, and an integer StartPlatz.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Nachschub
{
    public interface IGetAllArtikelAufNachschublisteServiceRequest : IServiceListRequest<ArtikelAufNachschubliste>
    {
        NachschublisteType Type { get; set; }
        NachschubSortierung Sortierung { get; set; }
        SortDirection Direction { get; set; }
        bool FiFo { get; set; }
        bool Mhd { get; set; }
        int StartPlatz { get; set; }
    }
}
