/*
 * Page code-behind that adds no logic of its own beyond building its compiled XAML markup on
 * construction.
 */
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.FreierWareneingang
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectLieferantPage : ViewModelContentPage
    {
        public SelectLieferantPage()
        {
            // Creates the XAML-declared controls; named elements are null until this runs.
            InitializeComponent();
        }
    }
}
