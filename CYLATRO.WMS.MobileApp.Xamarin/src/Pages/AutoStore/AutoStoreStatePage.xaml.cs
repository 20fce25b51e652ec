/*
 * Popup page whose markup is compiled from XAML; its constructor loads that markup first, then
 * calls BuildLayout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.AutoStore;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class AutoStoreStatePage : ViewModelPopupPage
{
    public AutoStoreStatePage()
    {
        InitializeComponent();
        BuildLayout();
    }
}
