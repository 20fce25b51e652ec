/*
 * Page whose XAML layout is compiled at build time; its constructor only loads that markup.
 */
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.FreierWareneingang
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SelectArtikelPage : ViewModelContentPage
	{
		public SelectArtikelPage()
		{
			InitializeComponent();
		}
	}
}
