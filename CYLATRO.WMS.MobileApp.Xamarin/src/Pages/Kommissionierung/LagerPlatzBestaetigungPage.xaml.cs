/*
 * Code-behind for a popup page whose layout comes from compiled XAML and whose behaviour comes
 * from ViewModelPopupPage.
 */
namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Kommissionierung
{
    using CYLATRO.WMS.MobileApp.Xamarin.Pages;
    using global::Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LagerPlatzBestaetigungPage : ViewModelPopupPage
    {
        public LagerPlatzBestaetigungPage()
        {
            // Builds the controls declared in the XAML; named elements stay unset until this call
            // runs.
            InitializeComponent();
        }
    }
}
