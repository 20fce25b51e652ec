using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Workflows
{
    /// <summary>
    /// Popup for the DisplayDruckVorlagenPage and DisplayWorkflowsPage routes; its content comes
    /// from the view model passed in.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExecuteSelectedViewModelPage : ViewModelPopupPage
    {
        public ExecuteSelectedViewModelPage()
        {
            InitializeComponent();
        }
    }
}
