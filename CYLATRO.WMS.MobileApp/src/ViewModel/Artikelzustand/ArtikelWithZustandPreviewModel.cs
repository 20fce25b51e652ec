/*
 * Child row of an article group in the condition preview. It shows the condition comment and the
 * return reason, and extends the base detail text with the return number or a localized non-return
 * marker.
 */
namespace CYLATRO.WMS.MobileApp.ViewModel.Artikelzustand
{
    using System.Collections.Generic;
    using System.Linq;

    using CYLATRO.WMS.MobileApp.Model.Artikel;
    using CYLATRO.WMS.MobileApp.Service;
    using CYLATRO.WMS.MobileApp.ViewModel.Base;
    using CYLATRO.WMS.MobileApp.ViewModel.Generic;

    public class ArtikelWithZustandPreviewModel :
        ArtikelPreviewMitMhdChargeGroupItemViewModel<ArtikelWithZustandAufWarenLagerPlatzItem>,
        IArtikelWithZustandPreviewModel
    {
        public ArtikelWithZustandPreviewModel(IBaseViewModelParams parameters, ArtikelWithZustandAufWarenLagerPlatzItem artikel)
            : base(parameters, artikel)
        {
            this.ZustandDetail = artikel.ZustandKommentar;

            // The free-text reason comment wins over the reason itself. Grund is used only when
            // GrundKommentar is null or empty.
            this.RetoureDetail = string.IsNullOrEmpty(artikel.GrundKommentar)
                ? artikel.Grund
                : artikel.GrundKommentar;

            this.Color = artikel.ArtikelZustand.Color;
        }

        public string RetoureDetail { get; }
        public string ZustandDetail { get; }
        public string Color { get; }

        /// <summary>
        /// Builds the detail text by joining the base text and at most one extra part with a space.
        /// For example, base text "X" with return number "R" gives "X (R)". Without a return
        /// number, only plain articles (no batch, no best-before date) get the non-return label;
        /// batch and best-before articles keep only the base text.
        /// </summary>
        protected override string GetDetails()
        {
            var strings = new List<string> { base.GetDetails() };
            if (!string.IsNullOrEmpty(this.DefinedModel.RetoureNummer))
            {
                strings.Add($"({this.DefinedModel.RetoureNummer})");
            }
            else if (!this.DefinedModel.IsChargeArtikel && !this.DefinedModel.IsMhdArtikel)
            { 
                strings.Add(this.LocalizationProvider.Localize("ArtikelWithZustand_RetoureCombination_NonRetoure"));
            }

            return string.Join(" ", strings);
        }

        ArtikelWithZustandAufWarenLagerPlatzItem IArtikelWithZustandPreviewModel.DefinedModel => this.DefinedModel;
    }
}
