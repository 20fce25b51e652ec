/*
 * Code-behind for a page whose XAML is compiled at build time; it only loads that markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CYLATRO.WMS.MobileApp.Xamarin.Pages;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Settings
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EnterMobileServerPage : ViewModelContentPage
    {
        public EnterMobileServerPage()
        {
            // Builds the controls declared in the XAML, so named elements are null before this
            // call.
            InitializeComponent ();
        }
    }
}
