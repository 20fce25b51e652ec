/*
 * Sets up the article info page by creating an ArtikelPageViewModel with this page's Navigation
 * and the given pool id, then binding the page to it.
 */
using CYLATRO.WMS.MobileApp.ViewModel.Info.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Info
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ArtikelPage : ViewModelContentPage
    {
        private int? pool_id;

	    public ArtikelPage (int? pool_id)
		{
            InitializeComponent ();
            ViewModel = new ArtikelPageViewModel(Navigation, pool_id);
            // The binding context is set only after the view model exists, so the XAML bindings
            // resolve against it.
            BindingContext = ViewModel;
            NavigationPage.SetHasNavigationBar(this, false);
        }
    }
}
