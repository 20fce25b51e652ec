/*
 * Code-behind for a XAML page compiled at build time; its constructor only loads the markup's
 * controls and adds no logic.
 */
using CYLATRO.MobileApp.Shared.Xamarin.CustomControls;
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;
using CYLATRO.WMS.MobileApp.ViewModel.Info;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Info
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectSwapedBox : ViewModelContentPage
    {
        public SelectSwapedBox()
        {
            InitializeComponent();
        }
    }
}
