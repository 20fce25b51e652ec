/*
 * A view model for picking the target warehouse of a bulk transfer (Sammelumlagerung). The user
 * picks a mode, either direct transfer or transfer into a Streckenlager, and the user's rights
 * decide which modes the picker offers. The mode sets the list filter, the rules for a valid
 * selection and the booking call made on ISammelUmlagerung. OnAppearing sets the modes before it
 * loads the list, so the filter matches the mode before any items arrive. Invalid selections are
 * redirected or cleared as they happen, and the book command is only enabled for a valid
 * selection.
 */
#pragma warning disable 1591

using System.Collections.ObjectModel;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLager;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service.Requests.SammelUmlagerung;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.Domain.SammelUmlagerung;
using static CYLATRO.WMS.MobileApp.Model.Berechtigung;

namespace CYLATRO.WMS.MobileApp.ViewModel.SammelUmlagerung
{
    public class SelectLagerViewModel : PageViewModel
    {
        /// <summary>
        /// The localized mode texts are kept so that picker entries in Modes can be mapped back to
        /// a ZielLagerMode by comparing strings.
        /// </summary>
        private readonly string                                                                      _direktUmlagernModeText;

        private readonly string                                                                      _streckenlagerModeText;

        /// <summary>
        /// Backing field for Mode. Until a setter runs it holds the enum's default value.
        /// </summary>
        private ZielLagerMode                                                                        _mode;

        public SelectLagerViewModel(IPageViewModelParams parameters,
                                    ISammelUmlagerung sammelUmlagerung)
            : base(parameters)
        {
            SammelUmlagerung = sammelUmlagerung ?? throw new System.ArgumentNullException(nameof(sammelUmlagerung));

            ListViewModel                          = CreateSubViewModel<ServiceListRequestListViewModel<UmlagerungsWarenLager, UmlagerungsWarenLagerViewModel, IGetAllWarenLagerServiceRequest>>();

            Title                                  = LocalizationProvider.Localize("SammelUmlagerung_SelectLager_Title");
            ListViewModel.Title                    = LocalizationProvider.Localize("SammelUmlagerung_SelectLager_List_Title");
            BuchenButtonText                       = LocalizationProvider.Localize("SammelUmlagerung_SelectLager_Buchen_Button_Title");

            _direktUmlagernModeText                = LocalizationProvider.Localize("SammelUmlagerung_SelectLager_Mode_DirektUmlagern");
            _streckenlagerModeText                 = LocalizationProvider.Localize("SammelUmlagerung_SelectLager_Mode_Streckenlager");

            // Starts with both modes offered. UpdateModes trims this list on each appearance to
            // match the user's rights.
            Modes                                  = new ObservableCollection<string>() { _direktUmlagernModeText, _streckenlagerModeText };

            // The enabled state of the command is re-evaluated on each mode or selection change,
            // because validity depends on both.
            BuchenCommand                          = CreateCommand(Buchen, IsBuchenButtonEnabled);
        }

        public string                                                                                BuchenButtonText           { get; set; }


        public ObservableCollection<string>                                                          Modes                      { get; }

        public RelayCommand                                                                          BuchenCommand              { get; }

        public ServiceListRequestListViewModel<UmlagerungsWarenLager, UmlagerungsWarenLagerViewModel, IGetAllWarenLagerServiceRequest>
                                                                                                     ListViewModel              { get; set; }

        public ISammelUmlagerung                                                                     SammelUmlagerung           { get; }

        public ZielLagerMode                                                                         Mode
        {
            get => _mode;
            private set
            {
                // The filter is updated and the command re-evaluated after the new value is
                // stored, since both read Mode.
                Set(ref _mode, value);
                UpdateItemFilter();
                BuchenCommand.OnCanExecuteChanged();
            }
        }

        /// <summary>
        /// Used for picker binding. The index is mapped through the texts in Modes, so it stays
        /// correct whether one or both modes are offered.
        /// </summary>
        public int                                                                                   ModeIndex
        {
            // Returns -1 when the current mode's text is not in Modes, for example when the user
            // has neither right and Modes is empty.
            get => Modes.IndexOf(Mode == ZielLagerMode.DirektUmlagern ? _direktUmlagernModeText : _streckenlagerModeText);
            set
            {
                // Out-of-range values, including -1 from an empty picker, are ignored and the mode
                // stays as it is. With only the Streckenlager right, Modes holds one text, so
                // index 0 maps to Streckenlager.
                if (value >= 0 && value < Modes.Count)
                {
                    Mode = Modes[value] == _direktUmlagernModeText ? ZielLagerMode.DirektUmlagern : ZielLagerMode.Streckenlager;
                }
            }
        }

        #region Lifecycle

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            // Modes and the item filter are brought in line with the current rights before the
            // list is refreshed.
            UpdateModes();

            // These subscriptions are undone in OnDisappearing, so repeated appearances do not
            // attach the handlers twice.
            ListViewModel.OnSelectedItemChanged                  += ListViewModel_OnSelectedItemChanged;
            ListViewModel.ServiceListRequest.OnThrewException    += ExceptionHandler.HandleException;

            ListViewModel.Refresh();
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);

            // Stops any list request still running before the handlers are detached.
            ListViewModel.Cancel();

            ListViewModel.OnSelectedItemChanged                  -= ListViewModel_OnSelectedItemChanged;
            ListViewModel.ServiceListRequest.OnThrewException    -= ExceptionHandler.HandleException;
        }

        #endregion

        #region Request

        private void Buchen()
        {
            // Read before the check, but only used after the selection has passed it.
            var warenLager = ListViewModel.SelectedItem?.WarenLager;
            // Nothing is booked without a valid selection. This matches the enabled state of the
            // command.
            if (!IsUmlagerungsWarenLagerViewModelValidSelection(ListViewModel.SelectedItem))
            {
                return;
            }
            // Any mode other than the two handled here books nothing.
            switch (Mode)
            {
                case ZielLagerMode.DirektUmlagern:
                    DirektUmlagern(warenLager);
                    break;
                case ZielLagerMode.Streckenlager:
                    InStreckenlagerUmlagern(warenLager);
                    break;
            }
        }

        #endregion

        private void ListViewModel_OnSelectedItemChanged(UmlagerungsWarenLagerViewModel viewModel)
        {
            if (!IsUmlagerungsWarenLagerViewModelValidSelection(viewModel))
            {
                // The replacement or clearing of the selection runs through the main-thread
                // dispatcher, because it changes bound state.
                MainThreadDispatcher.Invoke(() => HandleInvalidUmlagerungsWarenLagerViewModelSelection(viewModel));
            }

            BuchenCommand.OnCanExecuteChanged();
        }

        /// <summary>
        /// In direct mode WmsLager and FbaLager entries are rejected. In Streckenlager mode
        /// WarenLagerPlatz entries are rejected. A null item or a null WarenLager is never valid.
        /// </summary>
        private bool IsUmlagerungsWarenLagerViewModelValidSelection(UmlagerungsWarenLagerViewModel viewModel)
        {
            var warenLager = viewModel?.WarenLager;
            if (warenLager == null)
            {
                return false;
            }

            // fix case where mode is DirektUmlagern und source warenlager is WMS/FBA or mode is Streckenlager wih source lager as WarenLagerPlatz
            if (Mode == ZielLagerMode.DirektUmlagern)
            {
                if (warenLager.LagerTyp == UmlagerungsWarenLager.WarenLagerTyp.WmsLager    // source Lager.WarenLagerType is WmsLager eg. WE-1 (not allowed only for source)
                    || warenLager.LagerTyp == UmlagerungsWarenLager.WarenLagerTyp.FbaLager // source Lager.WarenLagerType is FbaLager (not allowed only for source)
                )
                {
                    return false;
                }
            }

            if (Mode == ZielLagerMode.Streckenlager && warenLager.LagerTyp == UmlagerungsWarenLager.WarenLagerTyp.WarenLagerPlatz)
            {
                return false;
            }

            return true;
        }

        private void HandleInvalidUmlagerungsWarenLagerViewModelSelection(UmlagerungsWarenLagerViewModel viewModel)
        {
            // In direct mode a WmsLager entry is not cleared. It is swapped for one of its storage
            // places in the filtered list.
            if (Mode == ZielLagerMode.DirektUmlagern && viewModel != null)
            {
                if (viewModel.WarenLager?.LagerTyp == UmlagerungsWarenLager.WarenLagerTyp.WmsLager)
                {
                    ListViewModel.SelectedItem = GetFirstWarenEingangViewModelForWmsLager(viewModel.WarenLager);
                    return;
                }
            }

            // Any other invalid entry is deselected. A null selection is left as it is.
            if (viewModel != null)
            {
                // unselect item
                ListViewModel.SelectedItem = null;
            }
        }

        private UmlagerungsWarenLagerViewModel GetFirstWarenEingangViewModelForWmsLager(UmlagerungsWarenLager warenLager)
        {
            // Matches on the same WarenLagerKey with type WarenLagerPlatz, searching only the
            // currently filtered items. If no such place is visible, FirstOrDefault yields null
            // and the selection is cleared.
            return ListViewModel.FilteredItems.FirstOrDefault(vm => vm.WarenLager.WarenLagerKey == warenLager.WarenLagerKey && vm.WarenLager.LagerTyp == UmlagerungsWarenLager.WarenLagerTyp.WarenLagerPlatz);  // wenn wmsLager - eine Warenlagerplatz als Zielplatz wird abgezogen
        }

        #region Buchen

        private void DirektUmlagern(UmlagerungsWarenLager warenLager)
        {
            // A storage place is booked with a WarenLagerPlatz built from the list entry's place
            // key and name, not from its WarenLagerKey.
            if (warenLager.LagerTyp == UmlagerungsWarenLager.WarenLagerTyp.WarenLagerPlatz)
            {
                WarenLagerPlatz warenLagerPlatz = new WarenLagerPlatz
                {
                    Key  = warenLager.WarenLagerPlatzKey,
                    Name = warenLager.Name,
                };
                SammelUmlagerung.KomplettenPlatzDirektAufZielPlatzUmlagern(warenLagerPlatz);
            }
            else if (warenLager.LagerTyp == UmlagerungsWarenLager.WarenLagerTyp.StandartLager)
            {
                SammelUmlagerung.KomplettenPlatzInLagerUmlagern(warenLager, LagerWarenBuchungMode.Direkt);
            }
        }

        private void InStreckenlagerUmlagern(UmlagerungsWarenLager warenLager)
        {
            // Validation has already excluded WarenLagerPlatz entries in this mode, so only other
            // warehouse types reach this call.
            SammelUmlagerung.KomplettenPlatzInLagerUmlagern(warenLager, LagerWarenBuchungMode.Streckenlager);
        }

        #endregion

        #region Verification

        private bool IsBuchenButtonEnabled()
        {
            // Uses the same check that Buchen applies, so the button state and the booking guard
            // always agree.
            return IsUmlagerungsWarenLagerViewModelValidSelection(ListViewModel.SelectedItem);
        }

        #endregion

        #region Filter

        private void UpdateItemFilter()
        {
            switch (Mode)
            {
                case ZielLagerMode.DirektUmlagern:
                    // Direct mode hides FbaLager entries. WmsLager entries stay visible because
                    // selecting one redirects to a matching storage place.
                    ListViewModel.ItemFilter = i => i.WarenLager.LagerTyp != UmlagerungsWarenLager.WarenLagerTyp.FbaLager;
                    break;
                case ZielLagerMode.Streckenlager:
                    // Streckenlager mode hides individual storage places, leaving only whole
                    // warehouses.
                    ListViewModel.ItemFilter = i => i.WarenLager.LagerTyp != UmlagerungsWarenLager.WarenLagerTyp.WarenLagerPlatz;
                    break;
            }
        }

        private void UpdateModes()
        {
            var userState = UserStateViewModel.UserState;
            var hasMoveToTargetStoragePlace = userState.HasRight(MobileRechtKey.SammelUmlagerungLagerDirekt);
            var hasMoveToStreckenEingang = userState.HasRight(MobileRechtKey.SammelUmlagerungLagerStrecke);

            // With both rights the list is only rebuilt when it does not already hold two entries.
            // The current Mode is then kept, so a chosen mode survives reappearance.
            if (hasMoveToTargetStoragePlace && hasMoveToStreckenEingang)
            {
                if (Modes.Count != 2)
                {
                    Modes.Clear();
                    Modes.Add(_direktUmlagernModeText);
                    Modes.Add(_streckenlagerModeText);
                    // Assigning Mode also reapplies the filter and re-evaluates the command
                    // through its setter.
                    Mode = ZielLagerMode.DirektUmlagern;
                }
            }
            else
            {
                if (hasMoveToTargetStoragePlace)
                {
                    Modes.Clear();
                    Modes.Add(_direktUmlagernModeText);
                    Mode = ZielLagerMode.DirektUmlagern;
                }
                else if (hasMoveToStreckenEingang)
                {
                    Modes.Clear();
                    Modes.Add(_streckenlagerModeText);
                    Mode = ZielLagerMode.Streckenlager;
                }
                else
                {
                    // Without either right no mode is offered and Mode keeps its previous value.
                    // ModeIndex then reads -1.
                    Modes.Clear();
                }
            }
        }

        #endregion
    }
}
