/*
 * Popup page deriving from ViewModelPopupPage whose constructor only loads its build-time-compiled
 * XAML layout.
 */
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Kommissionierung
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ParallelPickPopupPage : ViewModelPopupPage
    {
        public ParallelPickPopupPage()
        {
            // Builds the controls declared in the XAML; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
