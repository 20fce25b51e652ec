using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.ViewModel.Components;

namespace CYLATRO.WMS.MobileApp.ViewModel.Settings
{
    /// <summary>
    /// Edit form for an existing quick button. It starts from the button's type and text
    /// visibility.
    /// </summary>
    public class UpdateQuickButttonViewModel : CreateOrUpdateQuickButttonViewModel
    {
        public UpdateQuickButttonViewModel(IPageViewModelParams parameters, QuickButton selectedQuickButton) : base(parameters)
        {
            IsCreate = false;
            Title = LocalizationProvider.Localize("Settings_UpdateQuickButttonViewModel_Title");
            SelectedQuickButtonPickProzessItem = CreateSubViewModel<EnumViewModel<QuickButtonPickProzess, IQuickButtonPickProzessFormatter>>(selectedQuickButton.Type);
            IsTextVisible = selectedQuickButton.TextVisible;
            DeleteCommand = CreateCommand(Delete);
        }

        private void Delete()
        {
            // The button to delete is rebuilt from the current form values, not taken from the one
            // passed in. If the user changed the type or the text flag first, these changed values
            // are what get passed to DeleteQuickButton.
            SettingsData.DeleteQuickButton(new QuickButton(SelectedQuickButtonPickProzessItem.EnumValue, IsTextVisible));
            PopupNavigationService.ClosePopup();
        }
    }
}
