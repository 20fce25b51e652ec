/*
 * Code-behind for a compiled XAML page based on ViewModelContentPage; it only loads its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Inventur
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectLagerPlatzPage : ViewModelContentPage
    {
        public SelectLagerPlatzPage()
        {
            // Builds the controls declared in the page's XAML.
            InitializeComponent();
        }
    }
}
