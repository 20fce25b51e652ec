/*
 * Code-behind for a Xamarin.Forms page whose XAML layout is compiled at build time.
 */
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.RollendeKommissionierung
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BoxenPage : ViewModelContentPage
    {
        public BoxenPage()
        {
            // Builds the controls declared in this page's XAML markup.
            InitializeComponent();
        }
    }
}
