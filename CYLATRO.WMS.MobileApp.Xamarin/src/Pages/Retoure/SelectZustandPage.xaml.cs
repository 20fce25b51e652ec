/*
 * Code-behind for a XAML page built on ViewModelContentPage that only loads its markup-defined
 * content.
 */
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;
using CYLATRO.WMS.MobileApp.ViewModel.Retoure;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Retoure
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectZustandPage : ViewModelContentPage
    {
        public SelectZustandPage()
        {
            // Builds the controls declared in the page's XAML, which is compiled ahead of time.
            InitializeComponent();
        }
    }
}
