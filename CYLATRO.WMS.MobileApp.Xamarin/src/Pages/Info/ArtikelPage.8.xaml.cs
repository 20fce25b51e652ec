using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CYLATRO.WMS.MobileApp.ViewModel.Info.Pages;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Info
{
    /// <summary>
    /// Page template for the <see cref="CYLATRO.WMS.MobileApp.ViewModel.Info.Pages.ArtikelVorgabeViewModel"/>
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ArtikelPage : ViewModelContentPage
    {
    }
}
