/*
 * Describes a request that joins IFindArtikelFromBestellungServiceRequest with
 * IFindArtikelByArtikelSpeicherServiceRequest over ArtikelFromBestellung and adds an integer
 * BestellungId.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang
{
    public interface IOffenePositionenDerBestellungServiceRequest : IFindArtikelFromBestellungServiceRequest, IFindArtikelByArtikelSpeicherServiceRequest<ArtikelFromBestellung> 
    {
        int BestellungId { get; set; }
    }
}
