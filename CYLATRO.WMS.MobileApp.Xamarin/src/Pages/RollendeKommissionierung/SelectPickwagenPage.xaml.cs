/*
 * Page whose constructor only builds its XAML-declared layout, compiled at build time, on a
 * ViewModelContentPage base.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.RollendeKommissionierung
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectPickwagenPage : ViewModelContentPage
    {
        public SelectPickwagenPage()
        {
            // Creates the controls declared in the page's XAML; without this call the page shows
            // nothing.
            InitializeComponent();
        }
    }
}
