/*
 * Page code-behind whose XAML markup is compiled at build time, not parsed at runtime.
 */
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Inventur
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectInventurPage : ViewModelContentPage
    {
        public SelectInventurPage()
        {
            // Builds the controls declared in the page's XAML markup.
            InitializeComponent();
        }
    }
}
