/*
 * Code-behind for a XAML page based on ViewModelContentPage; its constructor just builds the
 * controls declared in the page's markup.
 */
namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Einlagerung
{
    using CYLATRO.MobileApp.Shared.Xamarin.CustomControls;
    using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;
    using global::Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectZielLagerPlatzForKomplettenPlatzPage : ViewModelContentPage
    {
        public SelectZielLagerPlatzForKomplettenPlatzPage()
        {
            // Creates the XAML-declared elements, which are compiled at build time; any code that
            // uses named elements must run after this call.
            InitializeComponent();
        }
    }
}
