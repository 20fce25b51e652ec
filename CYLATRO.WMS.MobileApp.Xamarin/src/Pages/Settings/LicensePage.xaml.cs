/*
 * Code-behind for a page whose XAML layout is compiled at build time.
 */
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Settings
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LicensePage: ViewModelContentPage
    {
        public LicensePage()
        {
            // Builds the XAML-defined controls; run it before using any named element.
            InitializeComponent();
        }
    }
}
