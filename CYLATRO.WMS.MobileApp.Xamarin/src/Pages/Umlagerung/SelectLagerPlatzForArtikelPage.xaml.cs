/*
 * Code-behind for another Xamarin.Forms page whose XAML is compiled at build time; the constructor
 * only loads that markup.
 */
using CYLATRO.MobileApp.Shared.Xamarin.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Umlagerung
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectQuellLagerForArtikelPage : ViewModelContentPage
    {
        public SelectQuellLagerForArtikelPage()
        {
            // Creates the XAML-declared controls; without this call the page would have no
            // content.
            this.InitializeComponent();
        }
    }
}
