/*
 * Provides the shared base for the quick-button popup. It offers the pick processes that no saved
 * quick button uses yet, and it enables saving only for a real selection. On confirmation it
 * stores a new QuickButton through SettingsData, and on cancel it only closes the popup. Derived
 * classes fill the item list, the selection and DeleteCommand after this constructor has run.
 */
namespace CYLATRO.WMS.MobileApp.ViewModel.Settings
{
	using System;
	using System.Linq;

	using CYLATRO.MobileApp.Shared.Core.Model;
	using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
	using CYLATRO.WMS.MobileApp.Model.Picklisten;
	using CYLATRO.WMS.MobileApp.ViewModel.Base;
	using CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;
	using CYLATRO.WMS.MobileApp.ViewModel.Components;
	public abstract class CreateOrUpdateQuickButttonViewModel : PageViewModel
	{
		private bool _isTextVisible;

		private EnumViewModel<QuickButtonPickProzess, IQuickButtonPickProzessFormatter> _selectedQuickButtonPickProzessItem;

		public ObservableRangeCollection<EnumViewModel<QuickButtonPickProzess, IQuickButtonPickProzessFormatter>> QuickButtonPickProzessItems { get; protected set; }

		public string QuickButtonPickProzessText { get; }

		public string QuickButtonPickProzessDetail { get; }

		public string IsTextVisibleText { get; }

		public string IsTextVisibleDetail { get; }

		public string DeleteButtonTitle { get; }

		public string ConfirmationButtonTitle { get; }

		public string CancelButtonTitle { get; }

		public RelayCommand DeleteCommand { get; protected set; }

		public RelayCommand ConfirmationCommand { get; }

		public RelayCommand CancelCommand { get; }

		public EnumViewModel<QuickButtonPickProzess, IQuickButtonPickProzessFormatter> SelectedQuickButtonPickProzessItem
		{
			get
			{
				return _selectedQuickButtonPickProzessItem;
			}
			set
			{
				Set(ref _selectedQuickButtonPickProzessItem, value, "SelectedQuickButtonPickProzessItem");
				// The confirmation button's enabled state depends on the selection, so it is
				// re-evaluated on every change. This needs ConfirmationCommand to exist, which the
				// base constructor ensures before any derived class sets a selection.
				ConfirmationCommand.OnCanExecuteChanged();
			}
		}

		public bool IsTextVisible
		{
			get
			{
				return _isTextVisible;
			}
			set
			{
				Set(ref _isTextVisible, value, "IsTextVisible");
			}
		}

		public bool IsCreate { get; protected set; }

		protected CreateOrUpdateQuickButttonViewModel(IPageViewModelParams parameters)
			: base(parameters)
		{
			QuickButtonPickProzessText = base.LocalizationProvider.Localize("Settings_CreateQuickButttonViewModel_PickProzess_Text");
			QuickButtonPickProzessDetail = base.LocalizationProvider.Localize("Settings_CreateQuickButttonViewModel_PickProzess_Detail");
			IsTextVisibleText = base.LocalizationProvider.Localize("Settings_CreateQuickButttonViewModel_IsTextVisible_Text");
			IsTextVisibleDetail = base.LocalizationProvider.Localize("Settings_CreateQuickButttonViewModel_IsTextVisible_Detail");
			DeleteButtonTitle = base.LocalizationProvider.Localize("Settings_CreateQuickButttonViewModel_DeleteButton_Text");
			ConfirmationButtonTitle = base.LocalizationProvider.Localize("Settings_CreateQuickButttonViewModel_ConfirmationButton_Text");
			CancelButtonTitle = base.LocalizationProvider.Localize("Settings_CreateQuickButttonViewModel_CancelButton_Text");
			ConfirmationCommand = CreateCommand(Save, CanSaveChanges, "ConfirmationCommand");
			CancelCommand = CreateCommand(Cancel, "CancelCommand");
		}

		/// <summary>
		/// Builds a fresh collection with one item per enum value that no saved button already has
		/// as its Type. For example, if saved buttons use values A and B out of A, B and C, only C
		/// is offered.
		/// </summary>
		protected ObservableRangeCollection<EnumViewModel<QuickButtonPickProzess, IQuickButtonPickProzessFormatter>> GetAllQuickButtonPickProzessItems()
		{
			ObservableRangeCollection<QuickButton> quickButtons = base.SettingsData.QuickButtons;
			ObservableRangeCollection<EnumViewModel<QuickButtonPickProzess, IQuickButtonPickProzessFormatter>> observableRangeCollection = new ObservableRangeCollection<EnumViewModel<QuickButtonPickProzess, IQuickButtonPickProzessFormatter>>();
			foreach (object value in Enum.GetValues(typeof(QuickButtonPickProzess)))
			{
				QuickButtonPickProzess pickProzess = (QuickButtonPickProzess)value;
				Func<QuickButton, bool> func = (QuickButton s) => s.Type != pickProzess;
				// With no QuickButtons collection, every enum value is offered; with an empty one,
				// All is true, so again every value is offered.
				if (quickButtons?.All(func) ?? true)
				{
					observableRangeCollection.Add(CreateSubViewModel<EnumViewModel<QuickButtonPickProzess, IQuickButtonPickProzessFormatter>>(pickProzess));
				}
			}
			return observableRangeCollection;
		}

		/// <summary>
		/// A save needs a selected item whose value is not Empty.
		/// </summary>
		private bool CanSaveChanges()
		{
			EnumViewModel<QuickButtonPickProzess, IQuickButtonPickProzessFormatter> selectedQuickButtonPickProzessItem = SelectedQuickButtonPickProzessItem;
			if (selectedQuickButtonPickProzessItem == null)
			{
				return false;
			}
			// Empty can appear in the list as a placeholder but can never be saved.
			return selectedQuickButtonPickProzessItem.EnumValue != QuickButtonPickProzess.Empty;
		}

		private void Save()
		{
			// The popup closes only after the save call returns.
			base.SettingsData.SaveQuickButton(new QuickButton(SelectedQuickButtonPickProzessItem.EnumValue, IsTextVisible));
			base.PopupNavigationService.ClosePopup();
		}

		private void Cancel()
		{
			base.PopupNavigationService.ClosePopup();
		}
	}
}
