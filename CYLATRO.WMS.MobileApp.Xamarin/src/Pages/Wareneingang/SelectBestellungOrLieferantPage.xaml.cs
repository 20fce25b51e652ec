/*
 * Code-behind for a XAML page whose markup is compiled at build time.
 */
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Wareneingang
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectBestellungOrLieferantPage : ViewModelContentPage
    {
        public SelectBestellungOrLieferantPage()
        {
            // Builds the XAML-declared controls; without this call the page shows no content.
            InitializeComponent();
        }

    }
}
