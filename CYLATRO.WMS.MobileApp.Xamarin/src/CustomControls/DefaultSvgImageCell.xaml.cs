/*
 * Ties the shared image cell logic to this cell's compiled XAML. Each override hands the base
 * class one named element: a label, the content view or the cached SVG image.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DefaultSvgImageCell : DefaultImageCell
    {
        public DefaultSvgImageCell()
            : base()
        {
            // Creates the named elements the getters return; until it runs those fields are null.
            InitializeComponent();
        }
        protected override Label GetDetailLabel()
        {
            return this.SvgImageDetailLabel;
        }
        protected override Label GetTextLabel()
        {
            return this.SvgImageTextLabel;
        }
        protected override Label GetErrorLabel()
        {
            return this.SvgImageErrorLabel;
        }
        protected override View GetContentView()
        {
            return this.SvgImageContentView;
        }
        protected override FFImageLoading.Forms.CachedImage GetCachedImage()
        {
            return this.CachedSvgImage;
        }
    }
}
