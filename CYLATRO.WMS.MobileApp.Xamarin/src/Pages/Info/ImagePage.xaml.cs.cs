/*
 * Code-behind for a XAML page compiled at build time; it only loads its markup into a
 * ViewModelContentPage.
 */
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Info
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImagePage : CYLATRO.WMS.MobileApp.Xamarin.Pages.ViewModelContentPage
    {
        public ImagePage()
        {
            // Creates the controls declared in the XAML, so named elements exist only after this
            // call.
            InitializeComponent();
        }
    }
}
