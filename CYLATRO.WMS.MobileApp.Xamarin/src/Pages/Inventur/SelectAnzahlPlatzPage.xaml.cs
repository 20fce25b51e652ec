using CYLATRO.WMS.MobileApp.ViewModel.Inventur;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Inventur
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectAnzahlPlatzPage : ViewModelPopupPage
    {
        /// <summary>
        /// Builds the controls declared in the page's XAML; without this the popup shows nothing.
        /// </summary>
        public SelectAnzahlPlatzPage() => InitializeComponent();
    }
}
