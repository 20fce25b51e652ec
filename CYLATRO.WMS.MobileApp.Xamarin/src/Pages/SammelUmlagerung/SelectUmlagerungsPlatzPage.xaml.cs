/*
 * Code-behind for a page whose layout comes from XAML compiled at build time; it adds no logic of
 * its own.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.SammelUmlagerung
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectUmlagerungsPlatzPage : ViewModelContentPage
    {
        public SelectUmlagerungsPlatzPage()
        {
            // Creates the XAML-declared controls; code that uses named elements must run after
            // this call.
            InitializeComponent();
        }
    }
}
