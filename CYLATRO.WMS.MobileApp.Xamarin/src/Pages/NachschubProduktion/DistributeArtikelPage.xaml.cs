/*
 * Code-behind for a compiled XAML page; its constructor only builds the layout declared in markup.
 */
using CYLATRO.WMS.MobileApp.ViewModel.NachschubProduktion;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.NachschubProduktion
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DistributeArtikelPage : ViewModelContentPage
    {
        public DistributeArtikelPage()
        {
            // Creates the XAML-declared elements, which do not exist until this call runs.
            InitializeComponent();
        }
    }
}
