/*
 * Code-behind for a XAML page built on ViewModelContentPage; its markup is compiled at build time,
 * and the class adds no logic of its own.
 */
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.SammelUmlagerung
{
    [global::Xamarin.Forms.Xaml.XamlCompilation(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class SelectArtikelForUmlagerungsPlatzPage : ViewModelContentPage
    {
        public SelectArtikelForUmlagerungsPlatzPage()
        {
            // Builds the controls declared in the XAML, so named elements stay null until this
            // call has run.
            InitializeComponent();
        }
    }
}
