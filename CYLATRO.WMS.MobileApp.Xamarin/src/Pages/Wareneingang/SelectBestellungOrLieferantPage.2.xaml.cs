using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;



namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Wareneingang
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectBestellungOrLieferantPage : ViewModelContentPage
    {



    }
}
