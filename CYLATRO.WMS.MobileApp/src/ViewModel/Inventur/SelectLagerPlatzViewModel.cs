/*
 * Lets the user pick the next storage place of a running inventory by typing, scanning over
 * Bluetooth, or tapping a list entry. Each of these ends in SubmitLagerPlatz, which may enforce
 * the list's order before handing the place to the inventory domain. The page state is kept in
 * step with the domain while the page is visible. That state is the place list, the title with the
 * count of uncounted places, and the conclude/abort button's enabled state and text. The domain
 * and list events are subscribed on appearing and removed on disappearing.
 */
using System;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Properties;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Components;
using CYLATRO.WMS.MobileApp.Domain.Inventur;
using static CYLATRO.WMS.MobileApp.Model.Berechtigung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service.Requests.Inventur;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using System.Linq;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;

namespace CYLATRO.WMS.MobileApp.ViewModel.Inventur
{
    public class SelectLagerPlatzViewModel : PageViewModel
    {
        public SelectLagerPlatzViewModel(IPageViewModelParams parameters,
            [NotNull] IInventurDomain inventurDomain)
            : base(parameters)
        {
            InventurDomain = inventurDomain ?? throw new ArgumentNullException(nameof(inventurDomain));

            // The list of uncounted places; RefreshLagerPlatzList sets its request's InventurId
            // before each load.
            LagerPlatzListViewModel = CreateSubViewModel<ServiceListRequestListViewModel<WarenLagerPlatzInventur, InventurPlatzViewModel, IGetWarenLagerPlaetzeServiceRequest>>();
            
            DesiredFocusIdentifier = nameof(LagerPlatzName);
            DoPlayReadySoundOnAppearing = true;

            SubmitLagerPlatzCommand = CreateCommand(SubmitLagerPlatz, IsSubmitLagerPlatzButtonEnabled);
            SetInventurGezaehltCommand = CreateCommand(SetInventurGezaehlt, IsSetInventurGezaehltButtonEnabled);
            PlatzEmptyCommand = CreateCommand(PlatzEmpty);

            // The title differs depending on whether the current process controller's ToString
            // ends with the InventurController name or the page was reached from another process.
            Title = LocalizationProvider.Localize(NavigationService.GetCurrentProcessController().ToString().EndsWith(nameof(InventurController))
                ? "Inventur_SelectLagerPlatz_Title"
                : "Inventur_SelectLagerPlatz_StartedByOtherProzess_Title");

            LagerPlatzTitle = LocalizationProvider.Localize("Inventur_SelectLagerPlatz_LagerPlatz");
            SubmitButtonText = LocalizationProvider.Localize("Inventur_SelectLagerPlatz_Submit_Button_Title");
            // Must run after InventurDomain is assigned, because the text depends on the
            // inventory's state.
            Set_SetInventurGezaehltButtonText();
            PlatzEmptyButtonText = LocalizationProvider.Localize("Inventur_SelectLagerPlatz_PlatzEmpty_Button_Title");
        }

        #region Properties and Commands

        public ServiceRequestItemViewModelListViewModel<WarenLagerPlatzInventur, InventurPlatzViewModel> LagerPlatzListViewModel { get; }

        public IInventurDomain InventurDomain { get; }

        public string LagerPlatzTitle { get; set; }

        public string SubmitButtonText { get; set; }

        public string SetInventurGezaehltButtonText { get; set; }

        public string PlatzEmptyButtonText { get; set; }

        private string _lagerPlatzName;

        public string LagerPlatzName
        {
            get => _lagerPlatzName;
            set => HandleInput(ref _lagerPlatzName, value, SubmitLagerPlatzCommand);
        }

        public RelayCommand SubmitLagerPlatzCommand { get; }

        public RelayCommand SetInventurGezaehltCommand { get; }

        public RelayCommand PlatzEmptyCommand { get; }

        #endregion Properties and Commands

        #region Command Calls

        public bool IsSubmitLagerPlatzButtonEnabled()
        {
            // The submit command is enabled only for a non-blank place name.
            if (string.IsNullOrWhiteSpace(LagerPlatzName))
                return false;

            return true;
        }

        public override void Reset()
        {
            base.Reset();
            LagerPlatzName = null;
        }

        #endregion

        #region Event Overrides

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            // Loads the list and brings the button and title up to date before subscribing,
            // because changes made while the page was hidden were not received.
            RefreshLagerPlatzList();
            InventurDomain_OnVerbliebenePlaetzeChanged();

            InventurDomain.OnCountArtikelDone += InventurDomain_OnCountArtikelDone;
            InventurDomain.OnVerbliebenePlaetzeChanged += InventurDomain_OnVerbliebenePlaetzeChanged;
            LagerPlatzListViewModel.OnSelectedItemChanged += LagerPlatzListViewModel_OnSelectedItemChanged;
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);

            InventurDomain.OnCountArtikelDone -= InventurDomain_OnCountArtikelDone;
            InventurDomain.OnVerbliebenePlaetzeChanged -= InventurDomain_OnVerbliebenePlaetzeChanged;
            // Stops any pending list request so its result does not arrive after the page has
            // left.
            LagerPlatzListViewModel.Cancel();
            LagerPlatzListViewModel.OnSelectedItemChanged -= LagerPlatzListViewModel_OnSelectedItemChanged;
        }

        protected override void HandleBluetoothInputInMainThread(string input)
        {
            // A scanned value is treated like typed input and submitted right away when non-blank.
            LagerPlatzName = input;

            SubmitLagerPlatzCommand.ExecuteIfCan();
        }

        #endregion Event Overrides

        #region Methods

        private void SubmitLagerPlatz()
        {
            // When SubmitInputCommand returns true, the input was handled there and no place is
            // selected.
            if (SubmitInputCommand(LagerPlatzName, s => LagerPlatzName = s))
                return;

            // The first filtered list entry is the expected next place; with an empty list this is
            // null.
            string platz = LagerPlatzListViewModel.FilteredItems.FirstOrDefault()?.Name;
            // Order is enforced only when AutoStoreDomain.Port is null and the user lacks the
            // InventurOhneReihenfolge right. Example: with list [A-01, A-02], entering A-02
            // broadcasts the order error and selects nothing. An empty list rejects every name.
            if (AutoStoreDomain.Port == null && !UserStateViewModel.UserState.HasRight(MobileRechtKey.InventurOhneReihenfolge))
            {
                if (LagerPlatzName != platz)
                {
                    TextBroadcastService.Broadcast(TextBroadcastType.Error, LocalizationProvider.Localize("Inventur_SelectLagerPlatz_SubmitLagerplatzQuestionOrder_Broadcast"));
                    return;
                }
            } 

            InventurDomain.SelectLagerPlatz(LagerPlatzName);
        }

        private void PlatzEmpty(object obj)
        {
            // The command parameter must be an InventurPlatzViewModel; anything else is ignored.
            if (obj is InventurPlatzViewModel platz)
                InventurDomain.LagerPlatzEmpty(platz.Platz);
        }

        private void SetInventurGezaehlt()
        {
            // With zero remaining places the inventory is concluded. Otherwise it is aborted,
            // which the enablement check allows only for inventories created on the mobile device.
            if (CanConcludeInventur())
                InventurDomain.SetInventurGezaehlt();
            else
                InventurDomain.AbortInventur();
        }

        #endregion Methods

        #region Event Handling

        private void InventurDomain_OnCountArtikelDone(bool lastPlatzGezaehlt)
        {
            RefreshLagerPlatzList();
            // The ready sound is skipped after the last place has been counted.
            if (!lastPlatzGezaehlt)
                SoundPlayService.PlaySound(SoundPlaySound.Ready);
        }

        private void UpdateListTitle()
        {
            // Null when there is no inventory; the value is passed as the format argument of the
            // localized title.
            var verbliebeneElemente = InventurDomain.Inventur?.VerbliebeneElemente;
            LagerPlatzListViewModel.Title = LocalizationProvider.Localize("Inventur_SelectLagerPlatz_UngezaehltePlaetze",
                verbliebeneElemente);
        }

        private bool IsSetInventurGezaehltButtonEnabled()
        {
            // Enabled either to conclude, when nothing is left, or to abort a mobile-created
            // inventory.
            return CanConcludeInventur() || InventurDomain?.Inventur?.IsCreatedMobile == true;
        }

        private bool CanConcludeInventur()
        {
            // False when there is no inventory.
            return InventurDomain?.Inventur != null && InventurDomain.Inventur.VerbliebeneElemente == 0;
        }

        private void InventurDomain_OnVerbliebenePlaetzeChanged()
        {
            // The enabled state, the button text and the list title all derive from the remaining
            // count, so all three are refreshed together.
            SetInventurGezaehltCommand.OnCanExecuteChanged();
            Set_SetInventurGezaehltButtonText();
            UpdateListTitle();
        }

        private void LagerPlatzListViewModel_OnSelectedItemChanged(InventurPlatzViewModel selectedItem)
        {
            // Also catches the null change caused by clearing the selection below.
            if (selectedItem == null)
                return;

            LagerPlatzName = selectedItem.Name;
            // Clears the selection so the list shows nothing selected once the place has been
            // taken over into LagerPlatzName.
            LagerPlatzListViewModel.SelectedItem = null;
            
            SubmitLagerPlatzCommand.ExecuteIfCan();
        }

        #endregion Event Handling

        #region Stuff

        private void RefreshLagerPlatzList()
        {
            // Without an inventory there is no key to query places for, so the list is left as it
            // is.
            if (InventurDomain.Inventur == null)
                return;

            if (LagerPlatzListViewModel.ServiceRequest is IGetWarenLagerPlaetzeServiceRequest lagerplatzServiceList)
                lagerplatzServiceList.InventurId = InventurDomain.Inventur.Key;

            LagerPlatzListViewModel.Refresh();
        }

        private void Set_SetInventurGezaehltButtonText()
        {
            // The text is abort for a mobile-created inventory with places left (for example 3
            // remaining), and conclude otherwise (for example 0 remaining, or one not created on
            // the mobile device).
            SetInventurGezaehltButtonText = InventurDomain?.Inventur?.IsCreatedMobile == true && !CanConcludeInventur()
                ? LocalizationProvider.Localize("Inventur_SelectLagerPlatz_AbortInventur_Button_Title")
                : LocalizationProvider.Localize("Inventur_SelectLagerPlatz_SetInventurGezaehlt_Button_Title");
            // The auto-property raises no change notification, so it is raised here by hand.
            OnPropertyChanged(nameof(SetInventurGezaehltButtonText));
        }

        #endregion Stuff
    }
}
