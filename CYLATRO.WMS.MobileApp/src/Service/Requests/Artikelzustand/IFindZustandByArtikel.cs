/*
 * Request contract carrying an article id, with a list of Zustand models as its result.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Artikelzustand;

public interface IFindZustandByArtikel : IServiceListRequest<Model.Zustand.Zustand>
{
    public int ArtikelId { get; set; }
}
