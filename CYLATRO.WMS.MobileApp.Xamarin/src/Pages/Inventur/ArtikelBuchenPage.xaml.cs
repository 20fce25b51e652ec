/*
 * Code-behind for a XAML page whose markup is compiled at build time and loaded when constructed.
 */
using Xamarin.Forms;
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Inventur
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ArtikelBuchenPage : ViewModelContentPage
    {
        public ArtikelBuchenPage()
        {
            // Builds the page's elements from its XAML; named elements are null until this runs.
            InitializeComponent();
        }
    }
}
