/*
 * Code-behind for a page whose layout comes from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Settings
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LogPage : ViewModelContentPage
    {
        public LogPage() : base()
        {
            // Builds the XAML-defined controls; without this call the page shows nothing.
            InitializeComponent();
        }
    }
}
