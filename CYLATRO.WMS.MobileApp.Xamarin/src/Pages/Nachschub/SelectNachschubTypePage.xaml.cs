/*
 * Code-behind for a XAML page built on ViewModelContentPage; it only loads its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Nachschub
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectNachschubTypePage : ViewModelContentPage
    {
        public SelectNachschubTypePage()
        {
            // Builds the controls declared in the XAML; without this call the page stays empty.
            InitializeComponent();
        }
    }
}
