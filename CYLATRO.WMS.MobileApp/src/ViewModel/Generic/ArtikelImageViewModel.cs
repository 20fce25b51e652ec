/*
 * Shows an article's preview image and, when enabled, a manufacturer logo sized relative to that
 * image. Assigning a new article starts loading its preview through the image provider and listens
 * for the article's property changes. Once the article's picture is set, a logo request is set up
 * from the picture's dimensions and refreshed. The request's success event is handled only between
 * appearing and disappearing, and its result becomes the logo image. A detail command opens either
 * the article image page or the picture's information page.
 */
namespace CYLATRO.WMS.MobileApp.ViewModel.Generic
{
    using CYLATRO.MobileApp.Shared.Core.Utils;
    using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
    using CYLATRO.WMS.MobileApp.Service;
    using CYLATRO.WMS.MobileApp.ViewModel.Base;
    using System;
    using CYLATRO.WMS.MobileApp.Core;
    using CYLATRO.WMS.MobileApp.Model.Artikel;
    using System.ComponentModel;
    using Image = Model.Image.Image;
    using CYLATRO.WMS.MobileApp.Service.Requests;

    public class ArtikelImageViewModel : PageViewModel
    {
        private readonly IImageProvider _imageProvider;
        private readonly IApplicationController _applicationController;
        private readonly IHerstellerImageServiceRequest _herstellerImageServiceRequest;
        private Artikel _artikel;
        private Image _herstellerImage;

        public ArtikelImageViewModel(
            IPageViewModelParams parameters,
            IImageProvider imageProvider,
            IApplicationController applicationController,
            IHerstellerImageServiceRequest herstellerImageServiceRequest)
            : base(parameters)
        {
            this._imageProvider = imageProvider ?? throw new ArgumentNullException(nameof(imageProvider));
            this._applicationController = applicationController ?? throw new ArgumentNullException(nameof(applicationController));
            this._herstellerImageServiceRequest = herstellerImageServiceRequest ?? throw new ArgumentNullException(nameof(herstellerImageServiceRequest));
            this.Title = this.LocalizationProvider.Localize("ArtikelImage_Title");
            // Default size for the preview load. It must be set before Artikel is assigned,
            // because the setter uses it.
            this.ImageSize = CYLATRO.WMS.MobileApp.Model.Image.ImageSize.Full;

            this.ImageDetailCommand = this.CreateCommand(this.ImageDetail, nameof(this.ImageDetailCommand));
        }

        public Model.Image.ImageSize ImageSize { get; set; }

        /// <summary>
        /// Chooses what the detail command opens: true shows the article image page, false shows
        /// the picture's information.
        /// </summary>
        public bool ShowArtikelImageAsDetail { get; set; }

        public RelayCommand ImageDetailCommand { get; }

        /// <summary>
        /// Artikel that should be displayed
        /// </summary>
        public Artikel Artikel
        {
            get
            {
                return this._artikel;
            }

            set
            {
                if (this.Set(ref this._artikel, value) && value != null)
                {
                    // Removing the handler before adding it keeps a single handler on this article
                    // instance.
                    this.Artikel.PropertyChanged -= this.Artikel_OnPropertyChanged;
                    this.Artikel.PropertyChanged += this.Artikel_OnPropertyChanged;

                    // Clears the previous article's logo until a new result arrives.
                    this.HerstellerImage = null;

                    // The load is not awaited; failures go to the exception handler and do not
                    // reach the setter.
                    this._imageProvider.LoadVorschauBildAsync(this.Artikel, this.ImageSize).FireAndForget(this.ExceptionHandler);
                }
            }
        }

        public Image HerstellerImage
        {
            get
            {
                return this._herstellerImage;
            }

            private set
            {
                this.Set(ref this._herstellerImage, value);
            }
        }

        /// <inheritdoc />
        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            // Subscribed only while the page is visible, so logo results that arrive after it has
            // disappeared do not update it.
            this._herstellerImageServiceRequest.OnSucceeded += this.HerstellerImageServiceRequest_OnSucceeded;
        }

        /// <inheritdoc />
        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);

            this._herstellerImageServiceRequest.OnSucceeded -= this.HerstellerImageServiceRequest_OnSucceeded;
        }

        private void Artikel_OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals(nameof(this.Artikel.Bild)))
            {
                // A logo is requested only when a picture exists and the setting enables logos.
                if (this.Artikel.Bild != null && SettingsData.HerstellerLogoVisible)
                {
                    this._herstellerImageServiceRequest.ArtikelId = this.Artikel.Key;
                    // The logo height is a percentage of the picture height; for example, a size
                    // of 20 and a height of 500 give 100.
                    this._herstellerImageServiceRequest.Heigth = (SettingsData.HerstellerLogoSize * this.Artikel.Bild.Hoehe) / 100;
                    this._herstellerImageServiceRequest.Width = this.Artikel.Bild.Breite;

                    this._herstellerImageServiceRequest.Refresh();
                }
            }
        }

        private void ImageDetail()
        {
            // Without an article the command does nothing.
            if (this.Artikel == null)
            {
                return;
            }

            if (this.ShowArtikelImageAsDetail)
            {
                this._applicationController.ShowArtikelImage(this.Artikel);
            }
            else if (this.Artikel.Bild != null)
            {
                // Reached only when the picture is set; with neither option available nothing
                // opens.
                _applicationController.ShowImageInformationen(this.Artikel.Bild);
            }
        }

        private void HerstellerImageServiceRequest_OnSucceeded()
        {
            this.HerstellerImage = this._herstellerImageServiceRequest.Result;
        }
    }
}
