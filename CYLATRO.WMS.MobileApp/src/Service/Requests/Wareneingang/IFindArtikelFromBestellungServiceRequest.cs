/*
 * Binds the shared list-request contract to ArtikelFromBestellung and declares nothing further.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang
{
    public interface IFindArtikelFromBestellungServiceRequest : IServiceListRequest<ArtikelFromBestellung>
    {
    }
}
