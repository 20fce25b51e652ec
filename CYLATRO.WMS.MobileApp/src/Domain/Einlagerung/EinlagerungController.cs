/*
 * Drives the put-away flow: choose a goods-in slot, then an article or the whole slot, then a
 * target slot, and book the move. The controller creates the Einlagerung domain model and
 * subscribes to its selection events and to its two booking requests. It reacts by navigating to
 * the next page or back to an earlier one. It also registers itself as the AutoStore process when
 * it starts. In that role it asks for an empty bin whenever a port is set, and when a booking
 * fails for a missing content code it shows the capacity choice. After a successful booking it can
 * start a permanent inventory of the source slot.
 */
using System;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.Model.Result;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung;
using CYLATRO.WMS.MobileApp.ViewModel;
using CYLATRO.WMS.MobileApp.ViewModel.Einlagerung;

namespace CYLATRO.WMS.MobileApp.Domain.Einlagerung
{
    public class EinlagerungController : InboundPostProcessController, IAutoStoreProcess
    {
        /// <summary>
        /// Both booking requests show and dismiss the progress dialog under this one id, so a
        /// dismiss from either closes the same dialog.
        /// </summary>
        private const string ProgressDialogId = "Einlagerung_Buchung";
        /// <summary>
        /// Page ids are kept so that the success and empty-slot handlers can return to these pages
        /// with GoBackTo.
        /// </summary>
        private Guid _selectArtikelPageId;
        private SelectArtikelViewModel _selectArtikelViewModel;
        private Guid _selectWarenEingangsPlatzPageId;
        private SelectWarenEingangsPlatzViewModel _selectWarenEingangsPlatzViewModel;

        public Domain.Einlagerung.Einlagerung CurrentEinlagerung { get; private set; }

        public EinlagerungController(IProcessControllerParams parameters) : base(parameters)
        {
        }

        /// <summary>
        /// The first page is shown before the controller registers itself as the AutoStore process.
        /// </summary>
        public override void Start()
        {
            base.Start();
            NavigateToSelectWarenEingangPlatz();
            AutoStoreController.AutoStoreDomain.StartProcess(this);
        }

        protected override void CreateDomainModel()
        {
            CurrentEinlagerung = DomainModelFactory.CreateDomainModel<Domain.Einlagerung.Einlagerung>();
        }

        protected override void DestroyDomainModel()
        {
            CurrentEinlagerung?.Dispose();
            CurrentEinlagerung = null;
        }

        /// <summary>
        /// The article booking and the whole-slot booking share one exception handler and one
        /// progress handler. UnRegisterEvents mirrors this list and also detaches the goods-in slot
        /// observers.
        /// </summary>
        protected override void RegisterEvents()
        {
            CurrentEinlagerung.OnQuellLagerPlatzSelected += CurrentEinlagerung_OnQuellLagerPlatzSelected;
            CurrentEinlagerung.OnArtikelSelected += CurrentEinlagerung_OnArtikelSelected;
            CurrentEinlagerung.OnKompletterPlatzSelected += CurrentEinlagerung_OnKompletterPlatzSelected;
            CurrentEinlagerung.OnArtikelAufQuellPlatzEmpty += CurrentEinlagerung_OnArtikelAufQuellPlatzEmpty;
            CurrentEinlagerung.UmlagerungServiceRequest.OnSucceeded += CurrentEinlagerung_OnUmlagerungSucceeded;
            CurrentEinlagerung.UmlagerungServiceRequest.OnThrewException += CurrentEinlagerung_OnThrewException;
            CurrentEinlagerung.UmlagerungServiceRequest.OnIsRefreshingChanged += CurrentEinlagerung_OnUmlagerungIsRefreshingChanged;
            CurrentEinlagerung.PlatzUmlagerungServiceRequest.OnSucceeded += CurrentEinlagerung_OnPlatzUmlagerungSucceeded;
            CurrentEinlagerung.PlatzUmlagerungServiceRequest.OnThrewException += CurrentEinlagerung_OnThrewException;
            CurrentEinlagerung.PlatzUmlagerungServiceRequest.OnIsRefreshingChanged += CurrentEinlagerung_OnUmlagerungIsRefreshingChanged;
            AutoStoreController.AutoStoreDomain.AutoStoreState.PropertyChanged += AutoStoreState_PropertyChanged;
        }

        protected override void UnRegisterEvents()
        {
            CurrentEinlagerung.OnQuellLagerPlatzSelected -= CurrentEinlagerung_OnQuellLagerPlatzSelected;
            CurrentEinlagerung.OnArtikelSelected -= CurrentEinlagerung_OnArtikelSelected;
            CurrentEinlagerung.OnKompletterPlatzSelected -= CurrentEinlagerung_OnKompletterPlatzSelected;
            CurrentEinlagerung.OnArtikelAufQuellPlatzEmpty -= CurrentEinlagerung_OnArtikelAufQuellPlatzEmpty;
            CurrentEinlagerung.UmlagerungServiceRequest.OnSucceeded -= CurrentEinlagerung_OnUmlagerungSucceeded;
            CurrentEinlagerung.UmlagerungServiceRequest.OnThrewException -= CurrentEinlagerung_OnThrewException;
            CurrentEinlagerung.UmlagerungServiceRequest.OnIsRefreshingChanged -= CurrentEinlagerung_OnUmlagerungIsRefreshingChanged;
            CurrentEinlagerung.PlatzUmlagerungServiceRequest.OnSucceeded -= CurrentEinlagerung_OnPlatzUmlagerungSucceeded;
            CurrentEinlagerung.PlatzUmlagerungServiceRequest.OnThrewException -= CurrentEinlagerung_OnThrewException;
            CurrentEinlagerung.PlatzUmlagerungServiceRequest.OnIsRefreshingChanged -= CurrentEinlagerung_OnUmlagerungIsRefreshingChanged;
            RemoveObserversFromFindWarenEingangsPlatz();
            AutoStoreController.AutoStoreDomain.AutoStoreState.PropertyChanged -= AutoStoreState_PropertyChanged;
        }

        /// <summary>
        /// Returns an article only after the article booking succeeded; the index must lie within
        /// its booked article list. Otherwise it returns null.
        /// </summary>
        protected override WarenBuchungArtikelInfoWithArtikelKey GetArtikelInfo(int index = 0)
        {
            if (CurrentEinlagerung.UmlagerungServiceRequest.RequestStatus == ServiceRequestStatus.Success)
            {
                return CurrentEinlagerung.UmlagerungServiceRequest.SammelWarenBuchung.Artikel[index];
            }
            return null;
        }

        /// <summary>
        /// Resends the booking with warnings ignored. KompletterPlatzEnabled chooses between the
        /// whole-slot request and the article request.
        /// </summary>
        protected override void PostAnyway()
        {
            if (CurrentEinlagerung.KompletterPlatzEnabled)
            {
                CurrentEinlagerung.PlatzUmlagerungServiceRequest.IgnoreWarnings = true;
                CurrentEinlagerung.PlatzUmlagerungServiceRequest.Refresh();
            }
            else
            {
                CurrentEinlagerung.UmlagerungServiceRequest.IgnoreWarnings = true;
                CurrentEinlagerung.UmlagerungServiceRequest.Refresh();
            }
        }

        private void CurrentEinlagerung_OnThrewException(Exception exception)
        {
            // For a missing content code, the user picks the bin content, which is passed to
            // SetAutoStoreZielBinContent. The generic exception handling is skipped in that case.
            if (AutoStoreController.AutoStoreDomain.IsContentCodeMissing(exception))
            {
                AutoStoreController.ShowContentCapacityChoice(CurrentEinlagerung.SetAutoStoreZielBinContent);
                return;
            }
            HandleException(exception);
        }

        private void AutoStoreState_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Reacts only to Port changes where a port is now set, so clearing the port does not
            // request a bin.
            if (e.PropertyName != nameof(AutoStoreController.AutoStoreDomain.Port) || AutoStoreController.AutoStoreDomain.Port == null)
            {
                return;
            }
            AutoStoreController.AutoStoreDomain.RequestEmptyBin();
        }

        private void CurrentEinlagerung_OnUmlagerungIsRefreshingChanged(bool isRefreshing)
        {
            if (isRefreshing)
            {
                ProgressService.Show(ProgressDialogId, null, null, null);
            }
            else
            {
                ProgressService.Dismiss(ProgressDialogId);
            }
        }

        private void CurrentEinlagerung_OnQuellLagerPlatzSelected()
        {
            NavigateToSelectArtikel();
        }

        /// <summary>
        /// Without a result the handler returns early, also skipping the AutoStore state update.
        /// Errors on single articles are broadcast and leave the user on the current page.
        /// </summary>
        private void CurrentEinlagerung_OnUmlagerungSucceeded()
        {
            IUmlagerungServiceRequest request = CurrentEinlagerung?.UmlagerungServiceRequest;
            EinlagerungResult result = request?.Result;
            if (result == null)
            {
                return;
            }

            if (result.FehlerBeiArtikelEingabe?.Count > 0)
            {
                BroadcastBuchungError(result, "Einlagerung_Buchung_FehlerBeimBuchen");
            }
            else
            {
                BroadcastBuchungSuccess(result, "Einlagerung_PlatzBuchung_Success", "Einlagerung_PlatzBuchung_Success_Speech");
                // On success, the article mode is reset with false and the flow returns to the
                // article page, so the next article can be booked from the same source slot.
                CurrentEinlagerung.ResetAfterUmlagerung(false);
                _selectArtikelViewModel.Reset();
                NavigationService.GoBackTo(_selectArtikelPageId);

                // Permanent inventory starts on the source slot with true here, and with false
                // after a whole-slot booking.
                if (result.PermanentInventurPossible)
                    PermanentInventurController.Start(request.QuellplatzKey, true);
            }
            
            // Runs after both the error and the success branches.
            AutoStoreController.AutoStoreDomain.UpdateState();
        }

        /// <summary>
        /// After a whole slot is moved, the flow returns to the goods-in slot page instead of the
        /// article page, because the source slot now has nothing left to book.
        /// </summary>
        private void CurrentEinlagerung_OnPlatzUmlagerungSucceeded()
        {
            BroadcastEinlagerungSuccessForKomplettenPlatz();
            CurrentEinlagerung.ResetAfterUmlagerung(true);
            _selectArtikelViewModel.Reset();
            NavigationService.GoBackTo(_selectWarenEingangsPlatzPageId);
            AutoStoreController.AutoStoreDomain.UpdateState();
            IPlatzUmlagerungServiceRequest request = CurrentEinlagerung.PlatzUmlagerungServiceRequest;
            // Unlike the article path, the result is read here without a null check.
            if (request.Result.PermanentInventurPossible)
                PermanentInventurController.Start(request.QuellplatzKey, false);
        }

        private void BroadcastEinlagerungSuccessForKomplettenPlatz()
        {
            // The success text gets the target slot name; the spoken text has no argument.
            string text = LocalizationProvider.Localize("Einlagerung_PlatzBuchung_Success", CurrentEinlagerung.ZielLagerPlatz.Name);
            string textSpeech = LocalizationProvider.Localize("Einlagerung_PlatzBuchung_Success_Speech");
            TextBroadcastService.Broadcast(TextBroadcastType.SpeechAndSound, text, textSpeech);
        }

        /// <summary>
        /// Called once the source slot has no articles left. The flow returns to slot selection and
        /// shows a closing alert.
        /// </summary>
        private void CurrentEinlagerung_OnArtikelAufQuellPlatzEmpty()
        {
            NavigationService.GoBackTo(_selectWarenEingangsPlatzPageId);

            string title = LocalizationProvider.Localize("Einlagerung_Abgeschlossen_Alert_Title");
            string message = LocalizationProvider.Localize("Einlagerung_Abgeschlossen_Alert_Message");
            string close = LocalizationProvider.Localize("Einlagerung_Abgeschlossen_Alert_Close");
            AlertService.DisplayAlert(title, message, close);
        }

        private void NavigateToSelectWarenEingangPlatz()
        {
            // A new view model is created on each visit. Observers are removed before they are
            // added, so this view model never receives them twice.
            _selectWarenEingangsPlatzViewModel = ViewModelFactory.CreateViewModel<SelectWarenEingangsPlatzViewModel>(CurrentEinlagerung);
            RemoveObserversFromFindWarenEingangsPlatz();
            AddObserversToFindWarenEingangsPlatz();
            _selectWarenEingangsPlatzPageId = NavigateTo("Einlagerung.SelectWarenEingangsPlatz", _selectWarenEingangsPlatzViewModel);
        }

        private void AddObserversToFindWarenEingangsPlatz()
        {
            if (_selectWarenEingangsPlatzViewModel == null)
            {
                return;
            }
            _selectWarenEingangsPlatzViewModel.AllLagerPlatzServiceRequest.OnThrewException += FindWarenEingangsPlatz_OnThrewException;
            _selectWarenEingangsPlatzViewModel.AllLagerPlatzServiceRequest.OnSucceeded += FindWarenEingangsPlatz_OnSucceeded;
        }
        
        private void RemoveObserversFromFindWarenEingangsPlatz()
        {
            if (_selectWarenEingangsPlatzViewModel == null)
            {
                return;
            }
            _selectWarenEingangsPlatzViewModel.AllLagerPlatzServiceRequest.OnThrewException -= FindWarenEingangsPlatz_OnThrewException;
            _selectWarenEingangsPlatzViewModel.AllLagerPlatzServiceRequest.OnSucceeded -= FindWarenEingangsPlatz_OnSucceeded;
        }

        private void FindWarenEingangsPlatz_OnThrewException(Exception e)
        {
            // Observers are dropped after the first outcome, so auto-selection is tried only for
            // the first load after this page is shown.
            RemoveObserversFromFindWarenEingangsPlatz();
        }

        private void FindWarenEingangsPlatz_OnSucceeded()
        {
            RemoveObserversFromFindWarenEingangsPlatz();
            AutoSelectWarenEingangsPlatz();
        }

        /// <summary>
        /// Picks the slot automatically only when the load returned exactly one slot and its total
        /// quantity is positive. For example, two slots, or one slot with MengeGesamt 0, leave the
        /// choice to the user.
        /// </summary>
        private void AutoSelectWarenEingangsPlatz()
        {
            var lagerplaetze = _selectWarenEingangsPlatzViewModel.AllLagerPlatzServiceRequest.ResultList;
            if (lagerplaetze.Count != 1)
            {
                return;
            }
            var platz = lagerplaetze.First();
            if (platz.MengeGesamt <= 0)
            {
                return;
            }
            CurrentEinlagerung.QuellLagerPlatz = platz;
        }

        private void CurrentEinlagerung_OnArtikelSelected()
        {
            NavigateToSelectZielLagerPlatzForArtikelList();
        }

        private void CurrentEinlagerung_OnKompletterPlatzSelected()
        {
            NavigateToSelectZielLagerPlatzForKomplettenPlatz();
        }

        private void NavigateToSelectZielLagerPlatzForArtikelList()
        {
            var vm = ViewModelFactory.CreateViewModel<SelectZielLagerPlatzForArtikelListViewModel>(CurrentEinlagerung);
            NavigateTo("Einlagerung.SelectZielLagerPlatzForArtikelList", vm, false);
        }

        private void NavigateToSelectZielLagerPlatzForKomplettenPlatz()
        {
            var vm = ViewModelFactory.CreateViewModel<SelectZielLagerPlatzForKomplettenPlatzViewModel>(CurrentEinlagerung);
            NavigateTo("Einlagerung.SelectZielLagerPlatzForKomplettenPlatz", vm, false);
        }

        private void NavigateToSelectArtikel()
        {
            // A new article view model is created and reset each time. Its page id is stored so a
            // successful article booking can return here.
            _selectArtikelViewModel = ViewModelFactory.CreateViewModel<SelectArtikelViewModel>(CurrentEinlagerung);
            _selectArtikelViewModel.Reset();
            _selectArtikelPageId = NavigateTo("Einlagerung.SelectArtikel", _selectArtikelViewModel, false);
        }
        
        /// <summary>
        /// All AutoStore actions are allowed in this flow without conditions, and ChangePortEnabled
        /// never reports an error.
        /// </summary>
        public bool CloseBinEnabled()
        {
            return true;
        }

        public bool RequestEmptyBinEnabled()
        {
            return true;
        }

        public bool RequestBinEnabled()
        {
            return true;
        }

        public bool ChangePortEnabled(out string error)
        {
            error = null;
            return true;
        }

        /// <summary>
        /// A bin request in this flow always asks for an empty bin.
        /// </summary>
        public void RequestBin()
        {
            AutoStoreController.AutoStoreDomain.RequestEmptyBin();
        }

        /// <summary>
        /// Returns false, so this process may not terminate while a port is still open.
        /// </summary>
        public bool MayTerminateWithOpenPort()
        {
            return false;
        }
    }
}
