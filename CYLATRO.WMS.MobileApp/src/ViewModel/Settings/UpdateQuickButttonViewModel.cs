/*
 * Edits an existing quick button in a popup. The shared create-or-update form is prefilled from
 * the button that was passed in: its type and whether its text is visible. A delete command is
 * added that removes that original button from SettingsData and closes the popup.
 */
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.ViewModel.Components;

namespace CYLATRO.WMS.MobileApp.ViewModel.Settings
{
    public class UpdateQuickButttonViewModel : CreateOrUpdateQuickButttonViewModel
    {
        /// <summary>
        /// The button as it was when the popup opened; Delete uses it to find the stored entry.
        /// </summary>
        private readonly QuickButton _selectedQuickButton;

        public UpdateQuickButttonViewModel(IPageViewModelParams parameters, QuickButton selectedQuickButton) : base(parameters)
        {
            // Marks the shared form as editing an existing button rather than creating a new one.
            IsCreate = false;
            _selectedQuickButton = selectedQuickButton;
            Title = LocalizationProvider.Localize("Settings_UpdateQuickButttonViewModel_Title");
            // Prefills the form with the button's type and text visibility so the user starts from
            // its current values.
            SelectedQuickButtonPickProzessItem = CreateSubViewModel<EnumViewModel<QuickButtonPickProzess, IQuickButtonPickProzessFormatter>>(selectedQuickButton.Type);
            IsTextVisible = selectedQuickButton.TextVisible;
            DeleteCommand = CreateCommand(Delete);
        }

        private void Delete()
        {
            // The button to delete is the one passed in, regardless of any changes made in the form.
            SettingsData.DeleteQuickButton(_selectedQuickButton);
            // The popup is closed only after the delete has returned.
            PopupNavigationService.ClosePopup();
        }
    }
}
