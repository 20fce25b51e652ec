/*
 * Builds a page whose slide view chooses item templates from two templates defined in the page's
 * XAML resources.
 */
using CYLATRO.MobileApp.Shared.Xamarin.CustomControls;
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Wareneingang
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectArtikelPage : ViewModelContentPage
    {
        public SelectArtikelPage()
        {
            InitializeComponent();

            // Runs after InitializeComponent, which fills Resources; cast fails if either key is
            // absent.
            SlideView.ItemTemplateSelector = new SlideDataTemplateSelector((DataTemplate)Resources["EingelagerteArtikel"], (DataTemplate)Resources["OffenePositionen"]);
        }
    }
}
