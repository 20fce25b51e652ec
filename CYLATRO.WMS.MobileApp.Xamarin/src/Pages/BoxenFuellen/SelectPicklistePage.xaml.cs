/*
 * Code-behind for a XAML page whose constructor only builds its compiled layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.BoxenFuellen
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SelectPicklistePage : ViewModelContentPage
	{
		public SelectPicklistePage()
		{
			// Builds the controls declared in the page's XAML.
			InitializeComponent();
		}
	}
}
