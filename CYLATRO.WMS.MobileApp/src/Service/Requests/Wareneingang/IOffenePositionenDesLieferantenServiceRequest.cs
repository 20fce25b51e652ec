/*
 * Describes a request that joins IFindArtikelFromBestellungServiceRequest with
 * IFindArtikelByArtikelSpeicherServiceRequest over ArtikelFromBestellung and adds an integer
 * LieferantId.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang
{
    public interface IOffenePositionenDesLieferantenServiceRequest : IFindArtikelFromBestellungServiceRequest, IFindArtikelByArtikelSpeicherServiceRequest<ArtikelFromBestellung> 
    {
        int LieferantId { get; set; }
    }
}
