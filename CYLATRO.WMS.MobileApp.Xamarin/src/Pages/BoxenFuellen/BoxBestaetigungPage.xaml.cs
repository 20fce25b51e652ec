/*
 * Popup page whose controls come from XAML compiled at build time; the constructor only loads
 * them.
 */
using System.CodeDom.Compiler;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.BoxenFuellen
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BoxBestaetigungPage : ViewModelPopupPage
    {
        public BoxBestaetigungPage()
        {
            // Builds the controls from the XAML and must run before any of them is used.
            InitializeComponent();
        }
    }
}
