/*
 * Page code-behind that only loads its compiled XAML layout and adds no logic.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Settings
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DashboardPage : ViewModelContentPage
    {
        public DashboardPage()
        {
            // Controls declared in the XAML exist only after this call.
            InitializeComponent();
        }
    }
}
