/*
 * Request contract keyed by ArtikelId, with a list of Seriennummer models as its result.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Artikelzustand;
public interface IGetSeriennummernByArtikel : IServiceListRequest<Model.Seriennummer.Seriennummer>
{
    int ArtikelId { get; set; }
}
