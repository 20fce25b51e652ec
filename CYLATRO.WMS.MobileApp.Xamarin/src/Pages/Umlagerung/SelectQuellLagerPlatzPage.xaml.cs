/*
 * Code-behind for a XAML page that is compiled at build time and adds no logic beyond loading its
 * layout.
 */
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Umlagerung {

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectQuellLagerPlatzPage : ViewModelContentPage {

        public SelectQuellLagerPlatzPage() {
            this.InitializeComponent();
        }
    }
}
