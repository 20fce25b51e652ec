/*
 * Settings page built on the view-model page base, with its layout compiled from XAML.
 */
namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Settings {
    using global::Xamarin.Forms.Xaml;
    
    
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BarcodeView : CYLATRO.WMS.MobileApp.Xamarin.Pages.ViewModelContentPage {
        
        public BarcodeView() {
            // Loads the compiled XAML layout; skipping it leaves the page empty.
            this.InitializeComponent();
        }
    }
}
