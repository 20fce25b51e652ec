/*
 * Adapts the shared overlay popup page by loading this page's compiled XAML and returning its
 * MainPage StackLayout from the GetMainLayout override.
 */
using CYLATRO.MobileApp.Shared.Xamarin;
using Rg.Plugins.Popup.Pages;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OverlayPopupPage : CYLATRO.MobileApp.Shared.Xamarin.OverlayPopupPage
    {
        public OverlayPopupPage() : base()
        {
            // Loads the compiled XAML, and runs only after the base constructor has finished.
            InitializeComponent();
        }

        protected override StackLayout GetMainLayout()
        {
            return MainPage;
        }
    }
}
