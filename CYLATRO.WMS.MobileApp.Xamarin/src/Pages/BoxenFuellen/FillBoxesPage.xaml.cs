/*
 * Code-behind for a page whose XAML layout is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.BoxenFuellen
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class FillBoxesPage : ViewModelContentPage
	{
		public FillBoxesPage()
		{
			// Builds the XAML-declared controls; they stay null until this runs.
			InitializeComponent();
		}
	}
}
