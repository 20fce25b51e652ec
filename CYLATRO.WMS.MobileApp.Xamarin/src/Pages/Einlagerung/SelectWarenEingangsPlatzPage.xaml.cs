/*
 * Code-behind for a XAML page on the ViewModelContentPage base; its only own logic builds the
 * controls declared in its compiled markup.
 */
using CYLATRO.MobileApp.Shared.Xamarin.CustomControls;
using CYLATRO.WMS.MobileApp.Resx;
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Einlagerung
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectWarenEingangsPlatzPage : ViewModelContentPage
    {
        public SelectWarenEingangsPlatzPage()
        {
            // Generated from the XAML; without this call the markup's controls are never created
            // and the page stays empty.
            InitializeComponent();
        }
    }
}
