/*
 * Describes a request that joins IEingelagerteArtikelServiceRequest with IServiceGroupListRequest
 * over ArtikelMitEinlagerungen and narrows it by a BestellungId.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang
{
    public interface IEingelagerteArtikelDerBestellungServiceRequest : IEingelagerteArtikelServiceRequest, IServiceGroupListRequest<ArtikelMitEinlagerungen>
    {
        int BestellungId { get; set; }
    }
}
