/*
 * Code-behind for a Xamarin.Forms page whose XAML layout is compiled at build time; it adds no
 * logic of its own.
 */
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Info {
    
    
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class SwapBoxSelectedPage : ViewModelContentPage {
        
        public SwapBoxSelectedPage() {
            // Builds the controls declared in the page's XAML; without this call the page shows
            // nothing.
            this.InitializeComponent();
        }
    }
}
