/*
 * A reusable Xamarin.Forms view whose layout comes entirely from its compiled XAML.
 */
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SearchEntryView : ContentView
    {
        public SearchEntryView()
        {
            // Builds the XAML-defined children; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
