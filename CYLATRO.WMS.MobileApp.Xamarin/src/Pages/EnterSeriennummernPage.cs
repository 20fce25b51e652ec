/*
 * Defines a popup page, derived from OverlayPopupPage, whose XAML layout is compiled at build
 * time.
 */
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace CYLATRO.WMS.MobileApp.Xamarin.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class EnterSeriennummernPage : OverlayPopupPage
	{
		public EnterSeriennummernPage()
		{
			// Creates the controls declared in the page's XAML; they do not exist before this
			// call.
			InitializeComponent();
		}
	}
}
