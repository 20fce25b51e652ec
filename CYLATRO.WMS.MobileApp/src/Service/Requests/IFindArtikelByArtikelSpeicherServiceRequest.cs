/*
 * Generic list request that searches articles by keyword. It exposes an observable ArtikelList
 * next to the base list request, and TArtikel must derive from Artikel.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using System.Collections.ObjectModel;


namespace CYLATRO.WMS.MobileApp.Service.Requests;

public interface IFindArtikelByArtikelSpeicherServiceRequest<TArtikel> : IServiceListRequest<TArtikel> where TArtikel : Artikel
{
    string SearchKeyword { get; set; }
    ObservableCollection<TArtikel> ArtikelList { get; }
}
