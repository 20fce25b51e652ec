/*
 * Builds an article info page from its XAML and binds five labels' Text to view-model properties
 * by name, resolved against the page's BindingContext; the three title labels get a trailing colon
 * through a format string.
 */
using CYLATRO.MobileApp.ViewModels;
using CYLATRO.WMS.MobileApp.Resources.i18n;
using CYLATRO.WMS.MobileApp.ViewModel.Info;
using CYLATRO.WMS.MobileApp.ViewModel.Info.BaseViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Info
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ArtikelPage : ViewModelContentPage
	{
		public ArtikelPage()
		{
			// Must run before the bindings, because it creates the named label fields that the
			// following SetBinding calls use.
			InitializeComponent();

			lblBoxPlatzArtikelTitle.SetBinding(Label.TextProperty,
				new Binding(nameof(BoxPlatzArtikelViewModel.Title), stringFormat: "{0}:"));
			lblBoxPlatzArtikelIstBestand.SetBinding(Label.TextProperty, 
				new Binding(nameof(BoxPlatzArtikelViewModel.InBoxTitle), stringFormat: "{0}:"));
			lblBoxPlatzArtikelMindBestand.SetBinding(Label.TextProperty,
				new Binding(nameof(BoxPlatzArtikelViewModel.InBoxText)));
			lblPicklistArtikelTitle.SetBinding(Label.TextProperty,
				new Binding(nameof(BoxPlatzArtikelViewModel.PicklistTitle), stringFormat: "{0}:"));
			lblPicklistArtikelValue.SetBinding(Label.TextProperty,
				new Binding(nameof(BoxPlatzArtikelViewModel.PicklistText)));

		}
	}
}
