/*
 * Content view whose overlay element is kept aligned to the bottom-right corner of the image each
 * time the overlay's size changes.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ArtikelImage : ContentView
	{
		public ArtikelImage()
		{
			InitializeComponent();
			Hersteller.SizeChanged += ImageOnSizeChanged;
		}

		~ArtikelImage()
        {
			Hersteller.SizeChanged -= ImageOnSizeChanged;
        }

		private void ImageOnSizeChanged(object sender, System.EventArgs e)
		{
			// Offset equals the size difference; for example, an image 100 wide and an overlay 30
			// wide move the overlay 70 to the right.
			Hersteller.TranslationX = Image.Width - Hersteller.Width;
			Hersteller.TranslationY = Image.Height - Hersteller.Height;
		}
	}
}
