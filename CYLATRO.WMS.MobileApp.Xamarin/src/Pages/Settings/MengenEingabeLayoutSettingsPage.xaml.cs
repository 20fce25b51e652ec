/*
 * Code-behind for a settings page whose XAML markup is compiled at build time and loaded in the
 * constructor.
 */
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Settings
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MengenEingabeLayoutSettingsPage : ViewModelContentPage
    {
        public MengenEingabeLayoutSettingsPage()
        {
            // Named XAML elements stay null until this runs.
            InitializeComponent();
        }
    }
}
