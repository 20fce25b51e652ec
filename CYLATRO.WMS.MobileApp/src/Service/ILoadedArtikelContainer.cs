/*
 * Finds articles by article number in lists that are already loaded; TArtikel must derive from
 * Artikel.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;
using System.Collections.Generic;


namespace CYLATRO.WMS.MobileApp.Service;

public interface ILoadedArtikelContainer<TArtikel> where TArtikel : Artikel
{
    List<TArtikel> FindArtikelInLoadedLists(string artikelNummer);
}
