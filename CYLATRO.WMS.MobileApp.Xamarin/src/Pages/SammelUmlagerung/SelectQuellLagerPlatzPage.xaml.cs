/*
 * Code-behind for a page whose XAML is compiled at build time; construction only loads that
 * markup.
 */
namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.SammelUmlagerung
{
	[global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
	public partial class SelectQuellLagerPlatzPage : global::CYLATRO.WMS.MobileApp.Xamarin.Pages.ViewModelContentPage
	{
		public SelectQuellLagerPlatzPage ()
		{
			// Builds the controls declared in the paired XAML file.
			this.InitializeComponent ();
		}
	}
}
