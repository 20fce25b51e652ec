/*
 * Content page whose layout is compiled from its paired XAML at build time.
 */
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Settings
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsPage : ViewModelContentPage
    {
        /// <summary>
        /// InitializeComponent builds the page's controls from the XAML; skipping it leaves the
        /// page empty.
        /// </summary>
        public SettingsPage() => InitializeComponent();
    }
}
