/*
 * Settings page view model that binds localized labels and option lists to values in SettingsData
 * and writes each selection straight back. Quick buttons are mirrored from
 * SettingsData.QuickButtons into QuickButtonItems, rebuilt whenever the stored collection changes
 * while the page is shown, reordered by dragging and saved on drop. Identifier entries are listed
 * in their stored pick-handle order; the first NumberOfIdentifiers of them get a 1-based
 * SpeicherIndex. Changing that count, or adding an entry, rewrites the stored sort numbers. Event
 * handlers are attached in OnAppearing and detached in OnDisappearing, so updates only flow while
 * the page is visible.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Specialized;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.ViewModel.Settings
{
    public partial class ViewSettingsViewModel : PageViewModel
    {
        #region ctr

        public ViewSettingsViewModel(IPageViewModelParams parameters, IApplicationInfo applicationInfo, ISettingsDomain domain)
            : base(parameters)
        {
            _domain = domain ?? throw new ArgumentNullException(nameof(domain));

            Title = LocalizationProvider.Localize("ViewSettings_Title");
            NachschubSortTitle = LocalizationProvider.Localize("ViewSettings_NachschubSort_Title");
            NachschubSortDescription = LocalizationProvider.Localize("ViewSettings_NachschubSort_Description");
            NachschubSortDirectionDescription = LocalizationProvider.Localize("ViewSettings_NachschubSortDirection_Description");
            NachschubPlatzSortDescription = LocalizationProvider.Localize("ViewSettings_NachschubPlatzSort_Description");
            NachschubMhdHandlingDescription = LocalizationProvider.Localize("ViewSettings_NachschubMhdHandling_Description");
            IdentifierPickTitle = LocalizationProvider.Localize("ViewSettings_IdentifierPick_Title");
            IdentifierPickDescription = LocalizationProvider.Localize("ViewSettings_IdentifierPick_Description");
            IdentifierHandlingTitle = LocalizationProvider.Localize("ViewSettings_IdentifierHandling_Title");
            IdentifierHandlingDescription = LocalizationProvider.Localize("ViewSettings_IdentifierHandling_Description");
            IdentifierRangeDescription = LocalizationProvider.Localize("ViewSettings_IdentifierRange_Description");
            HerstellerLogoTitle = LocalizationProvider.Localize("ViewSettings_HerstellerLogo_Title");
            HerstellerLogoDescription = LocalizationProvider.Localize("ViewSettings_HerstellerLogo_Description");
            HerstellerLogoSizeDescription = LocalizationProvider.Localize("ViewSettings_HerstellerLogoSize_Description");
            HerstellerLogoOpacityDescription = LocalizationProvider.Localize("ViewSettings_HerstellerLogoOpacity_Description");
            PickSortTitle = LocalizationProvider.Localize("ViewSettings_PickSort_Title");
            PickSortDescription = LocalizationProvider.Localize("ViewSettings_PickSort_Description");
            QuickButtonTitle = LocalizationProvider.Localize("ViewSettings_QuickButton_Title");
            QuickButtonDescription = LocalizationProvider.Localize("ViewSettings_QuickButton_Description");
            SearchBoxTitle = LocalizationProvider.Localize("ViewSettings_SearchBox_Title");
            SearchBoxDescription = LocalizationProvider.Localize("ViewSettings_SearchBox_Description");

            // The selected-item getters below call First on these lists, so they throw
            // InvalidOperationException if the stored setting has no matching entry.
            NachschubSortItems = GetAllEnumViewModels<NachschubSortierung, INachschubSortierungFormatter>();
            NachschubSortDirectionItems = GetAllEnumViewModels<SortDirection, ISortDirectionFormatter>();
            PickSortItems = GetAllEnumViewModels<PicklisteSortierung, IPicklistenSortierungFormatter>();
            QuickButtonItems = new ObservableRangeCollection<QuickButtonViewModel>();
            // Built once from the stored order; later reorderings act on this same collection and
            // are written back through IdentifiersIndexChanged.
            IdentifierItemsViewModelList = GetAllArtikelSpeicherEnumViewModels();
            IdentifierHandlingItems = GetAllEnumViewModels<IdentifierHandling, IIdentifierHandlingFormatter>();

            // The comparison is an exact, case-sensitive string match, so any other platform value
            // hides the search box switch.
            SearchBoxSwitchVisible = applicationInfo.GetPlatform() == "Android";

            // AddQuickButtonEnabled is the can-execute check; AddQuickButtons re-raises it after
            // every rebuild because the item count may have changed.
            AddQuickButtonCommand = CreateCommand(domain.AddQuickButton, AddQuickButtonEnabled, nameof(AddQuickButtonCommand));
            // The domain receives the wrapped QuickButton, or null when the parameter is not a
            // QuickButtonViewModel.
            EditQuickButtonItem = CreateCommand(o => domain.EditQuickButton((o as QuickButtonViewModel)?.QuickButton), nameof(EditQuickButtonItem));
            DragStartingCommand = CreateCommand(DragStarting, nameof(DragStartingCommand));
            DragOverCommand = CreateCommand(DragOver, nameof(DragOverCommand));
            DropCommand = CreateCommand(DropCompleted, nameof(DropCommand));
        }

        #endregion ctr

        #region Properties

        /// <summary>
        /// The setter stores the count first, then renumbers all items. For example, with four
        /// items and a count of 2, the SpeicherIndex values become 1, 2, 0, 0.
        /// </summary>
        public int NumberOfIdentifiers
        {
            get => SettingsData.NumberOfIdentifiers;
            set
            {
                SettingsData.NumberOfIdentifiers = value;
                IdentifiersIndexChanged();
            }
        }

        public EnumViewModel<NachschubSortierung, INachschubSortierungFormatter> SelectedNachschubSortItem
        {
            get => NachschubSortItems.First(s => s.EnumValue == SettingsData.NachschubSortierung);
            set
            {
                // A null selection is ignored, so the stored value stays unchanged.
                if (value != null)
                {
                    SettingsData.NachschubSortierung = value.EnumValue;
                }
            }
        }

        public EnumViewModel<SortDirection, ISortDirectionFormatter> SelectedNachschubSortDirectionItem
        {
            get => NachschubSortDirectionItems.First(s => s.EnumValue == SettingsData.NachschubSortierungReihenfolge);
            set
            {
                if (value != null)
                {
                    SettingsData.NachschubSortierungReihenfolge = value.EnumValue;
                }
            }
        }

        public EnumViewModel<IdentifierHandling, IIdentifierHandlingFormatter> SelectedIdentifierHandlingItem
        {
            get => IdentifierHandlingItems.First(s => s.EnumValue == SettingsData.IdentifierHandling);
            set
            {
                if (value != null)
                {
                    SettingsData.IdentifierHandling = value.EnumValue;
                    // This setter also raises the change notification for its own property after
                    // storing the value.
                    OnPropertyChanged(nameof(SelectedIdentifierHandlingItem));
                }
            }
        }


        public EnumViewModel<PicklisteSortierung, IPicklistenSortierungFormatter> PickSortItem
        {
            get => PickSortItems.First(s => s.EnumValue == SettingsData.PicklistenSortierung);
            set
            {
                if (value != null)
                {
                    SettingsData.PicklistenSortierung = value.EnumValue;
                }
            }
        }

        #endregion

        /// <summary>
        /// The list is rebuilt before subscribing, so changes made while the page was hidden still
        /// appear.
        /// </summary>
        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);
            AddQuickButtons();
            // Each subscription is paired with a removal in OnDisappearing. Without it, a hidden
            // page would keep rebuilding, and the stored collection would keep this view model
            // referenced.
            SettingsData.QuickButtons.CollectionChanged += QuickButtons_OnCollectionChanged;
            IdentifierItemsViewModelList.CollectionChanged += IdentifierItemsViewModelList_OnCollectionChanged;
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);
            SettingsData.QuickButtons.CollectionChanged -= QuickButtons_OnCollectionChanged;
            IdentifierItemsViewModelList.CollectionChanged -= IdentifierItemsViewModelList_OnCollectionChanged;
        }

        private void QuickButtons_OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            AddQuickButtons();
        }

        private void AddQuickButtons()
        {
            // Every stored change rebuilds the whole list with new sub view models, so any order
            // applied only by dragging is replaced by the stored order.
            QuickButtonItems.ReplaceRange(SettingsData.QuickButtons.Select(CreateSubViewModel<QuickButtonViewModel>), true);
            AddQuickButtonCommand.OnCanExecuteChanged();
        }
        private void IdentifierItemsViewModelList_OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only Add actions trigger renumbering; Remove, Move, Replace and Reset are ignored
            // here.
            if (e.Action == NotifyCollectionChangedAction.Add)
                IdentifiersIndexChanged();
        }

        private ObservableRangeCollection<ArtikelSpeicherTypeViewModel> GetAllArtikelSpeicherEnumViewModels()
        {
            var result = new ObservableRangeCollection<ArtikelSpeicherTypeViewModel>();
            int NumberOfIds = NumberOfIdentifiers;
            var sortedItems = SettingsData.GetAllPickHandleSorted();
            for (int i = 0; i < sortedItems.Count; i++)
            {
                var item = sortedItems[i];
                var viewModel = CreateSubViewModel<ArtikelSpeicherTypeViewModel>(item);
                // Only positions below the identifier count get an index. For example, with a
                // count of 3 and five items, the indices are 1, 2, 3, and the last two keep their
                // default.
                if (i < NumberOfIds)
                {
                    viewModel.SpeicherIndex = i + 1;
                }
                result.Add(viewModel);
            }
            return result;
        }

        private void IdentifiersIndexChanged()
        {
            int numberOfIds = NumberOfIdentifiers;
            for (int i = 0; i < IdentifierItemsViewModelList.Count; i++)
            {
                var item = IdentifierItemsViewModelList[i];
                var EnumValue = item.EnumValue;
                // The stored sort number is the zero-based list position. SpeicherIndex is
                // 1-based, and 0 marks items beyond the count.
                SettingsData.SetPickHandleSortNumber(EnumValue, i);
                item.SpeicherIndex = i < numberOfIds ? i + 1 : 0;
            }
        }

        #region commands

        /// <summary>
        /// Adding is allowed while there are fewer buttons than the number of
        /// QuickButtonPickProzess values minus one. For example, with five values, at most four
        /// buttons can be added.
        /// </summary>
        private bool AddQuickButtonEnabled() =>
            QuickButtonItems.Count < Enum.GetValues(typeof(QuickButtonPickProzess)).Length - 1;

        private void DragStarting(object o)
        {
            // DragOver reads this field, so a drag must begin with a QuickButtonViewModel; any
            // other parameter stores null here.
            ItemBeingDragged = o as QuickButtonViewModel;
        }


        private void DragOver(object o)
        {
            if (o is QuickButtonViewModel overItem)
            {
                // Hovering over the dragged button itself leaves the order unchanged.
                if (overItem.QuickButton.Equals(ItemBeingDragged.QuickButton))
                    return;
                // The dragged item moves to the hovered item's index, so the list reorders live
                // during the drag. For example, dragging A over C in A, B, C gives B, C, A.
                QuickButtonItems.Move(QuickButtonItems.IndexOf(ItemBeingDragged), QuickButtonItems.IndexOf(overItem));
            }
        }

        private void DropCompleted()
        {
            // Only the drop saves anything; the current visual order of the buttons is persisted
            // as their new stored order.
            SettingsData.SaveQuickButtons(QuickButtonItems.Select(vm => vm.QuickButton));
        }

        #endregion
    }
}
