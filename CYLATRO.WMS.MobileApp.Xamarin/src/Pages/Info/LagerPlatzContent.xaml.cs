/*
 * A Xamarin.Forms content view whose layout is declared in its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Info
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LagerPlatzContent : ContentView
    {
        public LagerPlatzContent()
        {
            // Builds the XAML-declared controls; they can't be used before this call.
            InitializeComponent();
        }
    }
}
