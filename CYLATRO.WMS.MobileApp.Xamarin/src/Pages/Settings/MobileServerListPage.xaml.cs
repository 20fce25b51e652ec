/*
 * Compiled XAML page code-behind that builds its controls, then puts the timeout grid into
 * compressed layout.
 */
using CYLATRO.MobileApp.Shared.Xamarin.CustomControls;
using CYLATRO.WMS.MobileApp.ViewModel.Settings;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Settings
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MobileServerListPage : ViewModelContentPage
    {
        public MobileServerListPage()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which assigns the XAML-named TimeoutGrid field;
            // calling earlier would hit null.
            TimeoutGrid.SetToCompressedLayout();
        }
    }
}
