/*
 * Declares a Xamarin.Forms page, with XAML compiled at build time, whose constructor only builds
 * its XAML-defined layout.
 */
using CYLATRO.WMS.MobileApp.Xamarin.Pages.Kommissionierung;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.SammelUmlagerung
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectArtikelForZielPlatzPage: ViewModelContentPage
    {
        public SelectArtikelForZielPlatzPage()
        {
            // Loads the compiled XAML, so named elements are null until this call returns.
            InitializeComponent();
        }
    }
}
