/*
 * Code-behind for a second XAML page with no code of its own beyond loading its markup.
 */
using CYLATRO.MobileApp.Shared.Xamarin.CustomControls;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Minusbuchung
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectLagerPlatzForArtikelPage : ViewModelContentPage
    {
        public SelectLagerPlatzForArtikelPage()
        {
            // Builds the page's XAML-defined elements; the layout must exist before the page is
            // displayed.
            InitializeComponent();
        }
    }
}
