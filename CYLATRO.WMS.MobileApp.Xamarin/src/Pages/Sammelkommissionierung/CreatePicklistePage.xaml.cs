/*
 * Code-behind for a XAML page with no logic of its own, so its behaviour comes from the
 * ViewModelContentPage base and the compiled markup.
 */
namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Sammelkommissionierung
{
    using global::Xamarin.Forms;
    using global::Xamarin.Forms.Xaml;
    using CYLATRO.WMS.MobileApp.ViewModel.Base;
    using CYLATRO.WMS.MobileApp.Xamarin.Pages.Kommissionierung;

    /// <summary>
    /// Interaction logic for CreatePicklistePage.xaml.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CreatePicklistePage : ViewModelContentPage
    {
        /// <summary>
        /// InitializeComponent builds the page's elements from the markup, which is compiled at
        /// build time because of the XamlCompilation attribute.
        /// </summary>
        public CreatePicklistePage()
            => this.InitializeComponent();
    }
}
