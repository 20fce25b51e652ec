/*
 * Popup page for creating or editing a quick button; once its view model is bound, it removes the
 * table row that does not fit the current mode.
 */
using CYLATRO.WMS.MobileApp.ViewModel.Settings;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Settings
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CreateOrUpdateQuickButttonPage : ViewModelPopupPage
    {
        public CreateOrUpdateQuickButttonPage()
        {
            InitializeComponent();
        }
        
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (BindingContext is CreateOrUpdateQuickButttonViewModel viewModel)
            {
                // Creating drops the delete button and editing drops the type picker; any other
                // binding context leaves both rows in place.
                TableSection.Remove(viewModel.IsCreate ? DeleteButton : TypePicker);
            }
        }
    }
}
