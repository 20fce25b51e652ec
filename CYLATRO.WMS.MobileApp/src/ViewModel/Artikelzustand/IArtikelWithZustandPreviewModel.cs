/*
 * Read-only view model contract that exposes an ArtikelWithZustandAufWarenLagerPlatzItem as
 * DefinedModel, plus get-only strings Title, Details, RetoureDetail, ZustandDetail and Color.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.ViewModel.Artikelzustand
{
    public interface IArtikelWithZustandPreviewModel
    {
        ArtikelWithZustandAufWarenLagerPlatzItem DefinedModel { get; }
        string Title { get; }
        string Details { get; }
        string RetoureDetail { get; }
        string ZustandDetail { get; }
        string Color { get; }
    }
}
