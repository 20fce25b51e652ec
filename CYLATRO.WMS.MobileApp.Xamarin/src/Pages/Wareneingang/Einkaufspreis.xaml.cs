using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Wareneingang;
using Rg.Plugins.Popup.Pages;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Wareneingang
{
    using global::Xamarin.Forms.Xaml;

    /// <summary>
    /// Bietet ein PopupPage zur Eingabe eines Einkaufspreises.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Einkaufspreis : ViewModelPopupPage
    {
        /// <summary>
        /// Initialisiert die <see cref="Einkaufspreis"/>-Klasse
        /// </summary>
        public Einkaufspreis()
        {
            // Builds the controls declared in the compiled XAML; named elements of the page stay
            // null until this runs.
            InitializeComponent();
        }
    }
}
