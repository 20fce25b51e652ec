/*
 * Header row of an article group in the condition preview. It shows the condition's name and
 * colour, and leaves the return detail blank, because return data belongs to the individual child
 * rows.
 */
namespace CYLATRO.WMS.MobileApp.ViewModel.Artikelzustand
{
    using CYLATRO.WMS.MobileApp.Model.Artikel;
    using CYLATRO.WMS.MobileApp.Service;
    using CYLATRO.WMS.MobileApp.ViewModel.Base;
    using CYLATRO.WMS.MobileApp.ViewModel.Generic;

    public class ArtikelWithZustandGroupHeaderPreviewModel :
        ArtikelPreviewMitMhdChargeGroupHeaderViewModel<ArtikelWithZustandAufWarenLagerPlatzItem>,
        IArtikelWithZustandPreviewModel
    {
        public ArtikelWithZustandGroupHeaderPreviewModel(IBaseViewModelParams parameters, IImageProvider imageProvider, ArtikelWithZustandAufWarenLagerPlatzItem artikel)
            : base(parameters, imageProvider, artikel)
        {
            // The header always has an empty return detail, so a view binding to RetoureDetail
            // renders nothing for group rows.
            this.RetoureDetail = string.Empty;
            this.ZustandDetail = artikel.ArtikelZustand.Name;
            this.Color = artikel.ArtikelZustand.Color;
        }

        public string RetoureDetail { get; }
        /// <summary>
        /// Exposes the typed model through the shared interface, so code can handle header and
        /// child rows alike.
        /// </summary>
        ArtikelWithZustandAufWarenLagerPlatzItem IArtikelWithZustandPreviewModel.DefinedModel => this.DefinedModel;
    }
}
