/*
 * Defines the input settings page, whose layout is declared in XAML and compiled at build time, on
 * top of the ViewModelContentPage base.
 */
namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Settings
{
    using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;
    using ViewModel.Settings;

    using global::Xamarin.Forms;
    using global::Xamarin.Forms.Xaml;

    /// <summary>
    ///     Einstellungen für die Eingabe
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InputSettingsPage : ViewModelContentPage
    {
        /// <inheritdoc cref="ContentPage"/>
        public InputSettingsPage()
        {
            // Builds the controls declared in the page's XAML; without this call the page stays
            // empty.
            InitializeComponent();
        }
    }
}
