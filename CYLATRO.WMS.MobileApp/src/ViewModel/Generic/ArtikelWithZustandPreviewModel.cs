/*
 * Article preview that also exposes the article's state name and colour, both of which stay null
 * when the article has no state.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Generic
{
    public class ArtikelWithZustandPreviewModel : ArtikelPreviewModel<ArtikelWithZustand>
    {
        public ArtikelWithZustandPreviewModel(IBaseViewModelParams parameters, IImageProvider imageProvider, ArtikelWithZustand artikel) : base(parameters, imageProvider, artikel)
        {
            if (artikel.ArtikelZustand != null)
            {
                ZustandDetail = artikel.ArtikelZustand.Name;
                Color = artikel.ArtikelZustand.Color;
            }
        }

        public string ZustandDetail { get; }
        public string Color { get; }
    }
}
