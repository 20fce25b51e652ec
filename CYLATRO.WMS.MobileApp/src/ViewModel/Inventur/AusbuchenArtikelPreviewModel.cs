/*
 * A BuchenArtikel preview whose details line is the localized text filled with the article's
 * WarenLagerPlatzName. All other display behaviour comes from BuchenArtikelPreviewModel.
 */
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Inventur
{
    public class AusbuchenArtikelPreviewModel : BuchenArtikelPreviewModel
    {
        public AusbuchenArtikelPreviewModel(
            IBaseViewModelParams parameters,
            IImageProvider imageProvider,
            IMengeFormatter mengeFormatter,
            BuchenArtikel artikel)
            : base(parameters, imageProvider, mengeFormatter, artikel)
        {
        }

        protected override string GetDetails() => LocalizationProvider
            .Localize("Inventur_AusbuchenArtikelPreviewModel_Detail", DefinedModel.WarenLagerPlatzName);
    }
}
