/*
 * Implements the create variant of the quick-button popup. It offers the unused pick processes,
 * preselects the first of them, defaults the text to visible and has no delete command.
 */
namespace CYLATRO.WMS.MobileApp.ViewModel.Settings
{
	using System.Linq;

	using CYLATRO.WMS.MobileApp.Model.Picklisten;
	using CYLATRO.WMS.MobileApp.ViewModel.Base;
	public class CreateQuickButttonViewModel : CreateOrUpdateQuickButttonViewModel
	{
		public CreateQuickButttonViewModel(IPageViewModelParams parameters)
			: base(parameters)
		{
			IsCreate = true;
			Title = base.LocalizationProvider.Localize("Settings_CreateQuickButttonViewModel_Title");
			QuickButtonPickProzessItems = GetAllQuickButtonPickProzessItems();
			// First needs at least one unused pick process; with none left, it throws.
			SelectedQuickButtonPickProzessItem = QuickButtonPickProzessItems.First();
			IsTextVisible = true;
			DeleteCommand = null;
		}
	}
}
