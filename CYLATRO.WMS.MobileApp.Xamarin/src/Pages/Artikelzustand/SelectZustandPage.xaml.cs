/*
 * Code-behind for a Xamarin.Forms page whose XAML is compiled at build time; it adds no logic
 * beyond loading that markup.
 */
using System.ComponentModel;

using CYLATRO.WMS.MobileApp.ViewModel.Artikelzustand;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Artikelzustand
{
    [DesignTimeVisible(false)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectZustandPage : ViewModelContentPage
    {
        /// <summary>
        /// InitializeComponent builds the controls declared in the page's XAML, so named elements
        /// exist only after this call.
        /// </summary>
        public SelectZustandPage() => InitializeComponent();

    }
}
