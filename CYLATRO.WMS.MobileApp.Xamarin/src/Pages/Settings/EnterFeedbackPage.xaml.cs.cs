/*
 * Code-behind for a feedback popup page whose constructor builds the layout defined in its XAML,
 * which is compiled at build time.
 */
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using Plugin.Media.Abstractions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Settings
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EnterFeedbackPage : ViewModelPopupPage
    {
        public EnterFeedbackPage()
        {
            // Creates the XAML-defined controls, so any code that touches them must run after this
            // call.
            InitializeComponent();
        }
    }
    
}
