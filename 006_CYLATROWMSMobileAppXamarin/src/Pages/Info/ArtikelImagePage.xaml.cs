using CYLATRO.Checkout.Core.ClientLibExtensions;
using CYLATRO.Checkout.Core.Extensions;
using CYLATRO.WMS.ClientLib.DAL.Model;
using CYLATRO.WMS.MobileApp.Xamarin.Extensions;
using CYLATRO.WMS.MobileApp.Xamarin.Resx;
using CYLATRO.WMS.MobileApp.Xamarin.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Info
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ArtikelImagePage : ViewModelContentPage
    {
        public ArtikelImagePage()
        {
            InitializeComponent();
        }
    }
}
