/*
 * Code-behind for a XAML page, compiled ahead of time, that inherits its behavior from
 * ViewModelContentPage and only builds the declared controls.
 */
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Retoure;
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;

using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Retoure
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectReturnReasonPage : ViewModelContentPage
    {
        #region Constructors

        public SelectReturnReasonPage()
        {
            // Builds the controls declared in the XAML, so named elements exist only after this
            // call.
            InitializeComponent();
        }

        #endregion
    }
}
