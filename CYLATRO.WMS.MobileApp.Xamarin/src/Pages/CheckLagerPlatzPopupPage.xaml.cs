/*
 * Popup page code-behind whose XAML layout is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CheckLagerPlatzPopupPage : ViewModelPopupPage
	{
		public CheckLagerPlatzPopupPage()
		{
			// Builds the controls declared in the page's XAML.
			InitializeComponent();
		}
	}
}
