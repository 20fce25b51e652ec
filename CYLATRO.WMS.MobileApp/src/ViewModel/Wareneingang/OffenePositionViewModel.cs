/*
 * Presents one open order line. It starts loading the article's preview image without waiting for
 * it and reports failures to ExceptionHandler. It then builds the localized open-quantity text and
 * a barcode-and-number detail line once.
 */
using System;
using CYLATRO.MobileApp.Shared.Core.Utils;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Image;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Wareneingang
{
    public class OffenePositionViewModel : BaseViewModel
    {
        private readonly IImageProvider _imageProvider;

        public OffenePositionViewModel(IBaseViewModelParams parameters, ArtikelFromBestellung artikel, IImageProvider imageProvider)
            : base(parameters)
        {
            Artikel = artikel ?? throw new ArgumentNullException(nameof(artikel));
            Model = artikel;
            _imageProvider = imageProvider ?? throw new ArgumentNullException(nameof(imageProvider));

            _imageProvider.LoadVorschauBildAsync(Artikel, ImageSize.Preview).FireAndForget(ExceptionHandler);

            // The open quantity is ordered minus delivered, so Menge 10 with MengeGeliefert 4
            // gives 6. An over-delivery gives a negative value, which is formatted unchanged.
            var offeneMenge = Artikel.Menge - Artikel.MengeGeliefert;
            OffenText = LocalizationProvider.Localize("Wareneingang_SelectArtikel_OffenePosition_OffenText", MengeFormatter.FormatMenge(offeneMenge), MengeFormatter.FormatMenge(Artikel.Menge), Artikel.Name);
            DetailText = $"{Artikel.Barcode} {Artikel.Nummer}";
        }

        public ArtikelFromBestellung Artikel { get; }

        public string OffenText { get; }

        public string DetailText { get; }
    }
}
