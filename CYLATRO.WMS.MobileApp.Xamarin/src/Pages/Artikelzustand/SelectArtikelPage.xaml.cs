/*
 * Code-behind for a page whose layout lives in compiled XAML; all behaviour comes from the
 * ViewModelContentPage base class.
 */
using CYLATRO.MobileApp.Shared.Xamarin.CustomControls;
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;
using CYLATRO.WMS.MobileApp.ViewModel.Artikelzustand;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Artikelzustand
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectArtikelPage : ViewModelContentPage
    {
        public SelectArtikelPage()
        {
            // Builds the controls declared in the paired XAML; without this call the page stays
            // empty.
            InitializeComponent();
        }
    }
}
