using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;
using CYLATRO.WMS.MobileApp.ViewModel.Wareneingang;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Wareneingang
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectBestellungOrLieferantPage : ViewModelContentPage
    {
    }
}
