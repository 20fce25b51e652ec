/*
 * Code-behind for a Xamarin.Forms page whose XAML is compiled at build time.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Settings
{
    [SuppressMessage("ReSharper", "RedundantExtendsListEntry")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BluetoothScannerPage : ViewModelContentPage
    {
        public BluetoothScannerPage()
        {
            // Builds the controls declared in the page's XAML; without this call the page stays
            // empty.
            InitializeComponent();
        }
    }
}
