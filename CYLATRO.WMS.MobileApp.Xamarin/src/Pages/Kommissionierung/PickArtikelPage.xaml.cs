/*
 * Code-behind for a page whose XAML is compiled at build time; it adds nothing beyond loading that
 * layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Kommissionierung
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PickArtikelPage : ViewModelContentPage
    {
        public PickArtikelPage()
        {
            // Builds the controls declared in XAML; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
