/*
 * Code-behind for a XAML page that adds no logic beyond building itself from its compiled markup.
 */
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;
using CYLATRO.WMS.MobileApp.ViewModel;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Einlagerung
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectArtikelPage
    {

        public SelectArtikelPage()
        {
            // Must run first in the constructor, since named elements from the XAML exist only
            // afterwards.
            InitializeComponent();
        }

    }
}
