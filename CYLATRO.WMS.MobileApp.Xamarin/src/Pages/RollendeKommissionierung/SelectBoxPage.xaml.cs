/*
 * Code-behind for a Xamarin.Forms page whose XAML markup is compiled at build time.
 */
using CYLATRO.WMS.MobileApp.ViewModel.RollendeKommissionierung;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.RollendeKommissionierung
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectBoxPage : ViewModelContentPage
    {
        public SelectBoxPage()
        {
            // Builds the controls declared in the XAML, so named element fields stay null until
            // this call.
            InitializeComponent();
        }
    }
}
