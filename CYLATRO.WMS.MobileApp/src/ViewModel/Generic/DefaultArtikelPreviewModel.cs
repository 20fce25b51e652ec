/*
 * Article preview that adds nothing to ArtikelPreviewModel and simply passes its arguments to the
 * base constructor for a plain Artikel.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Generic
{
    public class DefaultArtikelPreviewModel : ArtikelPreviewModel<Artikel>
    {
        public DefaultArtikelPreviewModel(IBaseViewModelParams parameters, IImageProvider imageProvider, Artikel artikel) : base(parameters, imageProvider, artikel)
        {
        }
    }
}
