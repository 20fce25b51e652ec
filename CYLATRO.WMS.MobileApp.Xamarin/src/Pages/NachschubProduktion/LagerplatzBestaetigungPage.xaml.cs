/*
 * Code-behind for a popup page whose layout comes from compiled XAML and whose base is
 * ViewModelPopupPage.
 */
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.NachschubProduktion
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class LagerplatzBestaetigungPage : ViewModelPopupPage
	{
		public LagerplatzBestaetigungPage()
		{
			// Builds the controls declared in XAML; they are unavailable until this runs.
			InitializeComponent();
		}
	}
}
