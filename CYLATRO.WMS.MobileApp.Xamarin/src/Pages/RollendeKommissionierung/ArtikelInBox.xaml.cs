/*
 * Code-behind for a page whose XAML layout is compiled at build time; it adds no logic of its own.
 */
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;
using CYLATRO.WMS.MobileApp.Xamarin.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.RollendeKommissionierung
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ArtikelInBox : ViewModelContentPage
    {
        public ArtikelInBox()
        {
            // Builds the controls declared in the XAML, so named elements are null until this
            // runs.
            InitializeComponent();
        }
    }
}
