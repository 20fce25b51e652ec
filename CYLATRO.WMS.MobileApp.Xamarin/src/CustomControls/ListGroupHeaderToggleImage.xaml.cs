/*
 * Code-behind for a XAML content view, whose constructor only loads the compiled XAML layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ListGroupHeaderToggleImage : ContentView
    {
        public ListGroupHeaderToggleImage()
        {
            InitializeComponent();
        }
    }
}
