/*
 * No members; the article-search contract fixed to Artikel, which the keyword search also uses.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Inventur
{
    public interface IFindArtikelForInventurServiceRequest : IFindArtikelByArtikelSpeicherServiceRequest<Artikel>
    {
    }
}
