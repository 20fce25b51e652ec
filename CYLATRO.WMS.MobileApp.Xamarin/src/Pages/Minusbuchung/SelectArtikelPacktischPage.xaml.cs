/*
 * Code-behind for a XAML page built on ViewModelContentPage, whose only work is loading its
 * compiled layout when constructed.
 */
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Minusbuchung
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectArtikelPacktischPage : ViewModelContentPage
    {
        public SelectArtikelPacktischPage()
        {
            // Builds the controls declared in the page's XAML, so it must run before any of them
            // are used.
            InitializeComponent();
        }
    }
}
