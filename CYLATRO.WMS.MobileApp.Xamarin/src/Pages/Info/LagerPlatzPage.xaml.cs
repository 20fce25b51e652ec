/*
 * Page whose whole layout comes from its compiled XAML, with no code-behind logic.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Info
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LagerPlatzPage : ViewModelContentPage
    {
        public LagerPlatzPage()
        {
            // Builds the XAML-declared controls, so named elements exist only after this call.
            this.InitializeComponent();
        }
    }
}
