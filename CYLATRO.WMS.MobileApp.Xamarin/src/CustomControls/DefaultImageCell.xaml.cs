/*
 * Extends the text cell with an optional image shown through an FFImageLoading CachedImage. The
 * label and content overrides point the base cell at the controls in this cell's XAML layout.
 * Image source, width and height are bindable properties, and each is pushed onto the image in two
 * cases: all three together when a non-null binding context arrives, or one at a time when that
 * property changes.
 */
using FFImageLoading.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DefaultImageCell : DefaultTextCell
    {
        public DefaultImageCell()
        {
            InitializeComponent();
        }

        public ImageSource ImageSource
        {
            get { return (ImageSource)GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }
        /// <summary>
        /// Defaults to null, which leaves the image hidden until a source is set.
        /// </summary>
        public static readonly BindableProperty ImageSourceProperty = BindableProperty.Create(nameof(ImageSource), typeof(ImageSource), typeof(DefaultImageCell), default, propertyChanged: null);

        public double ImageWidthRequest
        {
            get { return (double)GetValue(ImageWidthRequestProperty); }
            set { SetValue(ImageWidthRequestProperty, value); }
        }
        /// <summary>
        /// Defaults to 0, which UpdateImageWidthRequest ignores, so the image keeps its XAML width
        /// until a positive value is bound.
        /// </summary>
        public static readonly BindableProperty ImageWidthRequestProperty = BindableProperty.Create(nameof(ImageWidthRequest), typeof(double), typeof(DefaultImageCell), default, propertyChanged: null);

        public double ImageHeightRequest
        {
            get { return (double)GetValue(ImageHeightRequestProperty); }
            set { SetValue(ImageHeightRequestProperty, value); }
        }
        public static readonly BindableProperty ImageHeightRequestProperty = BindableProperty.Create(nameof(ImageHeightRequest), typeof(double), typeof(DefaultImageCell), default, propertyChanged: null);

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // When the context is cleared to null, the image is left exactly as it was.
            if (BindingContext is not null)
            {
                UpdateImageSource();
                UpdateImageWidthRequest();
                UpdateImageHeightRequest();
            }
        }

        /// <summary>
        /// These overrides make the inherited DefaultTextCell logic act on this cell's own labels
        /// and content view.
        /// </summary>
        protected override Label GetDetailLabel() => ImageDetailLabel;

        protected override Label GetTextLabel() => ImageTextLabel;

        protected override Label GetErrorLabel() => ImageErrorLabel;

        protected override View GetContentView() => ImageContentView;

        /// <summary>
        /// Virtual so a derived cell can supply a different image; every updater does nothing when
        /// this returns null.
        /// </summary>
        protected virtual CachedImage GetCachedImage() => CachedImage;

        private void UpdateImageSource()
        {
            var image = GetCachedImage();

            if (image is not null)
            {
                image.Source = ImageSource;
                image.IsVisible = ImageSource is not null;
            }
        }

        private void UpdateImageWidthRequest()
        {
            var image = GetCachedImage();

            // Non-positive values are skipped, so setting 40 and then 0 leaves the width at 40.
            if (image is not null && ImageWidthRequest > 0)
            {
                image.WidthRequest = ImageWidthRequest;
            }
        }

        private void UpdateImageHeightRequest()
        {
            var image = GetCachedImage();

            if (image is not null && ImageHeightRequest > 0)
            {
                image.HeightRequest = ImageHeightRequest;
            }
        }

        protected override void OnPropertyChanged(string propertyName = null!)
        {
            base.OnPropertyChanged(propertyName);

            // Matching by property name makes each change update only its own image setting.
            if (propertyName == ImageSourceProperty.PropertyName)
            {
                UpdateImageSource();
            }
            else if (propertyName == ImageWidthRequestProperty.PropertyName)
            {
                UpdateImageWidthRequest();
            }
            else if (propertyName == ImageHeightRequestProperty.PropertyName)
            {
                UpdateImageHeightRequest();
            }
        }
    }
}
