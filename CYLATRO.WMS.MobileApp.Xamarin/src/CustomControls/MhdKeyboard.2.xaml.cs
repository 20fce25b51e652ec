using CYLATRO.WMS.MobileApp.ViewModel.Components;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    /// <summary>
    /// MHD date component
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MhdKeyboard : ContentView
    {
        #region Properties

        /// <summary>
        /// View model of the keyboard
        /// </summary>
        public MhdKeyboardViewModel ViewModel { get; }

        #endregion

        #region Construktor

        /// <summary>
        /// .ctor
        /// </summary>
        public MhdKeyboard()
        {
            // Builds the controls declared in the XAML; named elements stay null until this runs,
            // so it must come first.
            InitializeComponent();
        }

        #endregion
    }
}
