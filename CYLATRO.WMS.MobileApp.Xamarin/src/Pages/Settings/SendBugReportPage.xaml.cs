/*
 * Code-behind for a popup page whose controls are defined in XAML compiled at build time.
 */
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Settings;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SendBugReportPage : ViewModelPopupPage
{
    /// <summary>
    /// InitializeComponent creates the controls declared in the paired XAML markup.
    /// </summary>
    public SendBugReportPage() => InitializeComponent();
}
