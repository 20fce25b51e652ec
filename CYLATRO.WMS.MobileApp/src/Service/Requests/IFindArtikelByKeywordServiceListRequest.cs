/*
 * Extends the article-search contract for Artikel with a settable search keyword and a getter-only
 * ObservableCollection of Artikel.
 */
using System.Collections.ObjectModel;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Service.Requests
{
    public interface IFindArtikelByKeywordServiceListRequest : IFindArtikelByArtikelSpeicherServiceRequest<Artikel>
    {
        string SearchKeyword { get; set; }

        /// <summary>
        /// With only a getter, callers can change the collection's contents but cannot swap the
        /// collection itself through this interface.
        /// </summary>
        ObservableCollection<Artikel> ArtikelList { get; }
    }
}
