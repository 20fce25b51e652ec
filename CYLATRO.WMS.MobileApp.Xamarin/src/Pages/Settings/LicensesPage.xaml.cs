/*
 * Code-behind for a ViewModelContentPage whose markup is compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Settings
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LicensesPage : ViewModelContentPage
    {
        public LicensesPage()
        {
            // Builds the view from the XAML, so named elements exist only after this call.
            InitializeComponent();
        }
    }
}
