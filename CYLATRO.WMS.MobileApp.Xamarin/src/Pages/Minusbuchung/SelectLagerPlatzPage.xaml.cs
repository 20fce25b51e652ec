/*
 * Code-behind for a page compiled from XAML at build time; its constructor only builds the
 * declared controls.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Minusbuchung
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectLagerPlatzPage : ViewModelContentPage
    {
        public SelectLagerPlatzPage()
        {
            // Named XAML elements stay null until this generated call has run.
            InitializeComponent();
        }
    }
}
