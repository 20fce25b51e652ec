/*
 * Turns one BoxenFuellenItem into a list row: done flag, formatted quantities, title, detail text,
 * image and image opacity. The constructor computes all of them once, and UpdateBildOpacity comes
 * after UpdateDone because it reads IsDone. The row listens to the item's PropertyChanged so that
 * a picture set on the item later, for example by the asynchronous preview load, replaces Bild.
 * Dispose removes that handler. Bild is the only value that changes after construction.
 */
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.Properties;
using CYLATRO.MobileApp.Shared.Core.Utils;
using CYLATRO.WMS.MobileApp.Model.Image;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System;
using System.ComponentModel;

namespace CYLATRO.WMS.MobileApp.ViewModel.BoxenFuellen
{
    public class BoxItemViewModel : BaseViewModel
    {
        private readonly IImageProvider _imageProvider;
        private readonly IMengeFormatter _mengeFormatter;
        private Image _bild;

        public BoxItemViewModel(
            IBaseViewModelParams parameters,
            [NotNull] BoxenFuellenItem boxenFuellenItem,
            [NotNull] IImageProvider imageProvider,
            [NotNull] IMengeFormatter mengeFormatter)
            : base(parameters)
        {
            _imageProvider = imageProvider ?? throw new ArgumentNullException(nameof(imageProvider));
            _mengeFormatter = mengeFormatter ?? throw new ArgumentNullException(nameof(mengeFormatter));
            BoxenFuellenItem = boxenFuellenItem ?? throw new ArgumentNullException(nameof(boxenFuellenItem));
            // The handler keeps this view model reachable from the item, which is why Dispose must
            // unsubscribe it.
            BoxenFuellenItem.PropertyChanged += BoxenFuellenItem_PropertyChanged;

            UpdateDone();
            UpdateMengen();
            UpdateText();
            UpdateDetailText();
            UpdateBild();
            UpdateBildOpacity();
        }

        public BoxenFuellenItem BoxenFuellenItem { get; }
        public string Text { get; private set; }
        public string DetailText { get; private set; }
        public string MengePickwagen { get; private set; }
        public string MengeBox { get; private set; }
        /// <summary>
        /// BildOpacity and IsDone are plain properties set only during construction, so they raise
        /// no change notification.
        /// </summary>
        public decimal BildOpacity { get; private set; }
        public bool IsDone { get; private set; }

        public Image Bild
        {
            get => _bild;
            set
            {
                // A null value is ignored, so an item without a picture never clears an image that
                // is already shown.
                if (value == null)
                {
                    return;
                }
                Set(ref _bild, value);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (BoxenFuellenItem != null)
            {
                BoxenFuellenItem.PropertyChanged -= BoxenFuellenItem_PropertyChanged;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Appends optional parts to the name. Name "X", Einheit "St" and a charge article with
        /// Charge "C7" give "X (St) C7". For an MHD article the short date of Mhd is added at the
        /// end.
        /// </summary>
        private new void UpdateText()
        {
            var boxenFuellenPositionItem = BoxenFuellenItem;
            var text = boxenFuellenPositionItem.Name;
            if (!string.IsNullOrWhiteSpace(BoxenFuellenItem.Einheit))
            {
                text += " (" + BoxenFuellenItem.Einheit + ")";
            }
            if (boxenFuellenPositionItem.IsChargeArtikel)
            {
                text += " " + BoxenFuellenItem.Charge;
            }
            if (boxenFuellenPositionItem.IsMhdArtikel)
            {
                var mhd = DateTimeFormatter.ToShortDate(BoxenFuellenItem.Mhd);
                text += " " + mhd;
            }
            Text = text;
        }

        private new void UpdateDetailText()
        {
            var boxenFuellenPositionItem = BoxenFuellenItem;
            // An empty Barcode yields just Nummer. Otherwise the text is "Barcode Nummer",
            // separated by one space.
            DetailText = string.IsNullOrWhiteSpace(boxenFuellenPositionItem.Barcode) ? boxenFuellenPositionItem.Nummer : boxenFuellenPositionItem.Barcode + " " + boxenFuellenPositionItem.Nummer;
        }

        private void UpdateBild()
        {
            // If the item has no picture, a preview load starts without being awaited, and its
            // errors go to ExceptionHandler. A picture it produces reaches Bild through the
            // PropertyChanged handler, not through this method.
            Bild = BoxenFuellenItem.Bild;
            if (Bild == null)
            {
                _imageProvider.LoadVorschauBildAsync(BoxenFuellenItem, ImageSize.Preview).FireAndForget(ExceptionHandler);
            }
        }

        private void UpdateMengen()
        {
            MengePickwagen = _mengeFormatter.FormatMenge(BoxenFuellenItem.MengePickwagen);
            MengeBox = _mengeFormatter.FormatMenge(BoxenFuellenItem.MengeBox);
        }

        private void UpdateDone()
        {
            IsDone = BoxenFuellenItem.MengePickwagen <= 0;
        }

        private void UpdateBildOpacity()
        {
            // Rows whose Pickwagen quantity is used up are dimmed to 40 percent.
            BildOpacity = IsDone ? 0.4M : 1.0M;
        }

        private void BoxenFuellenItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only changes to Bild are handled, and every other item property is ignored.
            if (e.PropertyName.Equals(nameof(BoxenFuellenItem.Bild)))
            {
                Bild = BoxenFuellenItem.Bild;
            }
        }
    }
}
