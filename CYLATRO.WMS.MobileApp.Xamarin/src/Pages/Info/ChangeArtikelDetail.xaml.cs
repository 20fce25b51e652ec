/*
 * Code-behind for a popup page whose layout comes from XAML compiled at build time.
 */
using CYLATRO.WMS.MobileApp.ViewModel.Info.Pages;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Info
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangeArtikelDetail : ViewModelPopupPage
    {
        public ChangeArtikelDetail()
        {
            // Builds the controls declared in the XAML; until this runs, named elements are unset.
            InitializeComponent();
        }
    }
}
