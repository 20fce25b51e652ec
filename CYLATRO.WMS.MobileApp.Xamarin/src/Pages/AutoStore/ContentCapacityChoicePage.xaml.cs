/*
 * Code-behind for a page derived from ViewModelPopupPage; its constructor only builds the
 * XAML-declared layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.AutoStore
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContentCapacityChoicePage : ViewModelPopupPage
    {
        public ContentCapacityChoicePage()
        {
            // Creates the XAML-declared controls; without this call the page would show nothing.
            this.InitializeComponent();
        }
    }
}
