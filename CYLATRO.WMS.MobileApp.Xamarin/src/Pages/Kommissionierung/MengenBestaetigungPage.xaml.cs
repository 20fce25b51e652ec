/*
 * Popup page whose XAML is compiled at build time; its constructor only loads the markup.
 */
using CYLATRO.MobileApp.Shared.Xamarin.CustomControls;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.ViewModel.Kommissionierung;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Kommissionierung
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MengenBestaetigungPage : ViewModelPopupPage
    {
        public MengenBestaetigungPage()
        {
            // Named XAML elements stay null until this call creates them.
            InitializeComponent();
        }
    }
}
