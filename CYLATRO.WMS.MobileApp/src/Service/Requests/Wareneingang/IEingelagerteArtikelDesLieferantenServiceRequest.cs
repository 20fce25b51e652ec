/*
 * Counterpart of the Bestellung variant: it joins IEingelagerteArtikelServiceRequest with
 * IServiceGroupListRequest over ArtikelMitEinlagerungen and narrows it by a LieferantId.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang
{
    public interface IEingelagerteArtikelDesLieferantenServiceRequest : IEingelagerteArtikelServiceRequest, IServiceGroupListRequest<ArtikelMitEinlagerungen>
    {
        int LieferantId { get; set; }
    }
}
