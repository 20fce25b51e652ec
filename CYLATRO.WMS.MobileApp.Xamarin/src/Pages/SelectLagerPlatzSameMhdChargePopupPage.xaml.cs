/*
 * Code-behind for a popup page whose layout comes from compiled XAML, built on ViewModelPopupPage.
 */
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectLagerPlatzSameMhdChargePopupPage : ViewModelPopupPage
    {
        public SelectLagerPlatzSameMhdChargePopupPage()
        {
            // Builds the XAML-declared controls; they are not usable before this call.
            InitializeComponent();
        }
    }
}
