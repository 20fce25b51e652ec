/*
 * Preview shown while booking in articles. It inherits the quantity-and-name title from
 * BuchenArtikelPreviewModel and supplies a localized details line naming the target storage
 * location.
 */
using System.Diagnostics.CodeAnalysis;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Inventur
{
    /// <summary>
    /// Preview, welches im CameraOverlay beim Einbuchen von Artikeln angezeigt wird.
    /// </summary>
    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Wird trotzdem disposed. Es ist nur in der UnitTest-branch enthalten.")]
    public class EinbuchenArtikelPreviewModel : BuchenArtikelPreviewModel
    {
        /// <inheritdoc />
        public EinbuchenArtikelPreviewModel(IBaseViewModelParams parameters, IImageProvider imageProvider, IMengeFormatter mengeFormatter, BuchenArtikel artikel)
            : base(parameters, imageProvider, mengeFormatter, artikel)
        {
        }

        protected override string GetDetails()
        {
            // The location name is passed as the argument to the localized detail text.
            return LocalizationProvider.Localize("Inventur_EinbuchenArtikelPreviewModel_Detail", DefinedModel.WarenLagerPlatzName);
        }
    }
}
