/*
 * Code-behind for a ViewModelContentPage whose only work is loading its XAML layout, compiled at
 * build time.
 */
using CYLATRO.MobileApp.Shared.Xamarin.CustomControls;
using CYLATRO.WMS.MobileApp.ViewModel.NachschubProduktion;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.NachschubProduktion
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SelectBereichPage : ViewModelContentPage
	{
		public SelectBereichPage()
		{
			// Builds the XAML-declared controls; named elements stay null until this runs.
			InitializeComponent();
		}
	}
}
