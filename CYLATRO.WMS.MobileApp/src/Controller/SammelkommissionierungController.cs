/*
 * Drives the batch-picking screens and the AutoStore port for one Sammelkommissionierung domain
 * object. Start opens the pick-list selection page and registers this controller as the running
 * AutoStore process. From then on the flow is event-driven: the domain events and service-request
 * callbacks subscribed in RegisterEvents move between the selection, create, pick and cut pages,
 * show or dismiss progress dialogs and broadcast messages. The IAutoStoreProcess members at the
 * end tell the AutoStore side which bin and port actions this process allows. RequestBin asks the
 * server for the current position's bin, and the stored page ids tie later navigation back to
 * pages opened earlier.
 */
using System;
using System.Collections.Generic;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Domain.Sammelkommissionierung;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service.Requests.Sammelkommissionierung;
using CYLATRO.WMS.MobileApp.ViewModel.Kommissionierung;
using CYLATRO.WMS.MobileApp.ViewModel.Sammelkommissionierung;
using CYLATRO.WMS.MobileApp.Domain;
using PickArtikelViewModel = CYLATRO.WMS.MobileApp.ViewModel.Sammelkommissionierung.PickArtikelViewModel;
using SelectPicklisteViewModel = CYLATRO.WMS.MobileApp.ViewModel.Sammelkommissionierung.SelectPicklisteViewModel;
using CreatePicklisteViewModel = CYLATRO.WMS.MobileApp.ViewModel.Sammelkommissionierung.CreatePicklisteViewModel;

namespace CYLATRO.WMS.MobileApp.Controller
{
    public class SammelkommissionierungController : KommissionierungController<Domain.Sammelkommissionierung.Sammelkommissionierung>, IAutoStoreProcess
    {
        /// <summary>
        /// Keys naming the progress dialogs of the start, bin-request and delete requests; the same
        /// key is passed when the dialog is shown and when it is dismissed or updated.
        /// </summary>
        private const string StartPicklisteProgressDialogId = nameof(SammelkommissionierungController) + ".StartPickliste";
        private const string RequestBinProgressDialogId = nameof(SammelkommissionierungController) + ".RequestBin";
        private const string DeletePicklisteProgressDialogId = nameof(SammelkommissionierungController) + ".DeletePickliste";
        /// <summary>
        /// Page ids returned by NavigateTo. NavigateBackToStart returns to the selection page id,
        /// and the pick page id is compared with the current page so that page is not opened twice.
        /// </summary>
        private Guid _selectPicklistePageId;
        private Guid _pickArtikelPageId;
        /// <summary>
        /// Kept so later callbacks can refresh pages that are already open: the pick values after
        /// each data change, and the first list mode after a delete.
        /// </summary>
        private PickArtikelViewModel _pickArtikelViewModel;
        private SelectPicklisteViewModel _selectPicklisteViewModel;

        /// <summary>
        /// The bin request is injected on its own, while the start and delete requests are taken
        /// from the domain object.
        /// </summary>
        public SammelkommissionierungController(IProcessControllerParams parameters, IRequestPicklisteBinServiceRequest requestBinServiceRequest) : base(parameters)
        {
            RequestBinServiceRequest = requestBinServiceRequest ?? throw new ArgumentNullException(nameof(requestBinServiceRequest));
        }

        private IRequestPicklisteBinServiceRequest RequestBinServiceRequest { get; }

        /// <summary>
        /// base.Start runs first, then the selection page is opened, and only after that is the
        /// AutoStore process started with this controller.
        /// </summary>
        public override void Start()
        {
            base.Start();

            NavigateToSelectPickliste();
            AutoStoreController.AutoStoreDomain.StartProcess(this);
        }

        /// <summary>
        /// Every subscription here has a matching removal in UnRegisterEvents, so a new handler
        /// must be added to both. Both start requests share one progress handler.
        /// </summary>
        protected override void RegisterEvents()
        {
            CurrentKommissionierungDomain.OnCreatePickliste += CurrentSammelkommissionierung_OnCreatePickliste;
            CurrentKommissionierungDomain.OnPickDataChanged += CurrentSammelkommissionierung_OnPickDataChanged;
            CurrentKommissionierungDomain.ArtikelZuschneidenRequested += CurrentSammelkommissionierung_OnArtikelZuschneidenRequested;
            CurrentKommissionierungDomain.StartPicklisteByIdServiceRequest.OnIsRefreshingChanged += StartPickliste_OnIsRefreshingChanged;
            CurrentKommissionierungDomain.StartPicklisteByNumberServiceRequest.OnIsRefreshingChanged += StartPickliste_OnIsRefreshingChanged;
            CurrentKommissionierungDomain.DeletePicklisteServiceRequest.OnSucceeded += DeletePickliste_OnSucceeded;
            CurrentKommissionierungDomain.DeletePicklisteServiceRequest.OnThrewException += ExceptionHandler.HandleException;
            CurrentKommissionierungDomain.DeletePicklisteServiceRequest.OnIsRefreshingChanged += DeletePicklisteServiceRequest_OnIsRefreshingChanged;
            RequestBinServiceRequest.OnIsRefreshingChanged += RequestBin_OnIsRefreshingChanged;
            RequestBinServiceRequest.OnThrewException += ExceptionHandler.HandleException;
            RequestBinServiceRequest.OnSucceeded += RequestBin_OnSucceeded;
            base.RegisterEvents();
        }

        protected override void UnRegisterEvents()
        {
            CurrentKommissionierungDomain.OnCreatePickliste -= CurrentSammelkommissionierung_OnCreatePickliste;
            CurrentKommissionierungDomain.OnPickDataChanged -= CurrentSammelkommissionierung_OnPickDataChanged;
            CurrentKommissionierungDomain.ArtikelZuschneidenRequested -= CurrentSammelkommissionierung_OnArtikelZuschneidenRequested;
            CurrentKommissionierungDomain.StartPicklisteByIdServiceRequest.OnIsRefreshingChanged -= StartPickliste_OnIsRefreshingChanged;
            CurrentKommissionierungDomain.StartPicklisteByNumberServiceRequest.OnIsRefreshingChanged -= StartPickliste_OnIsRefreshingChanged;
            CurrentKommissionierungDomain.DeletePicklisteServiceRequest.OnSucceeded -= DeletePickliste_OnSucceeded;
            CurrentKommissionierungDomain.DeletePicklisteServiceRequest.OnThrewException -= ExceptionHandler.HandleException;
            CurrentKommissionierungDomain.DeletePicklisteServiceRequest.OnIsRefreshingChanged -= DeletePicklisteServiceRequest_OnIsRefreshingChanged;
            RequestBinServiceRequest.OnIsRefreshingChanged -= RequestBin_OnIsRefreshingChanged;
            RequestBinServiceRequest.OnThrewException -= ExceptionHandler.HandleException;
            RequestBinServiceRequest.OnSucceeded -= RequestBin_OnSucceeded;
            base.UnRegisterEvents();
        }

        /// <summary>
        /// The cut quantity and subset results are written into the current pick info first. With a
        /// non-null result list, PickArtikelFinished then skips its cut check and goes straight to
        /// PerformPick. When fehlmenge is set, Fehlmenge is called instead.
        /// </summary>
        protected override void OnAuftragZuschnittFinished(decimal stueckzahl, List<SubsetPickInput> subsetAuftragResults, bool fehlmenge)
        {
            CurrentKommissionierungDomain.PickArtikelInfo.Stueckzahl = stueckzahl;
            CurrentKommissionierungDomain.PickArtikelInfo.SubsetValues = subsetAuftragResults;
            if (fehlmenge)
            {
                CurrentKommissionierungDomain.Fehlmenge(null);
            }
            else
            {
                CurrentKommissionierungDomain.PickArtikelFinished();
            }
        }

        /// <summary>
        /// A missing content code is handled here rather than reported. The user chooses a bin
        /// content, and SetAutoStoreBinContent stores it and sends the pick again. Any other
        /// exception goes to the base handling.
        /// </summary>
        protected override void PickArtikelServiceRequest_OnThrewException(Exception exception)
        {
            if (AutoStoreController.AutoStoreDomain.IsContentCodeMissing(exception))
            {
                AutoStoreController.ShowContentCapacityChoice(CurrentKommissionierungDomain.SetAutoStoreBinContent);
                return;
            }
            base.PickArtikelServiceRequest_OnThrewException(exception);
        }

        /// <summary>
        /// Opens the pick page only when it is neither current nor about to be shown, so repeated
        /// data changes reuse one page; the selection page id is passed along with it. The pick
        /// values are refreshed on every call, even when the page already exists.
        /// </summary>
        protected override void NavigateToPickArtikel()
        {
            if (!NavigationService.GetUpcomingOrCurrentViewModelId().Equals(_pickArtikelPageId))
            {
                _pickArtikelViewModel = ViewModelFactory.CreateViewModel<PickArtikelViewModel>(CurrentKommissionierungDomain);
                _pickArtikelPageId = NavigateTo(
                    "Sammelkommissionierung.PickArtikel",
                    _pickArtikelViewModel, false, _selectPicklistePageId);
            }
            if (IsWmsLager)
            {
                BroadcastLagerPlatz();
            }
            _pickArtikelViewModel.UpdatePickDatenValues();
        }

        /// <summary>
        /// Returns to the selection page opened in Start instead of pushing a new page.
        /// </summary>
        protected override void NavigateBackToStart()
        {
            NavigationService.GoBackTo(_selectPicklistePageId);
        }

        protected override void ShowPicklisteFinishedMessage()
        {
            var picklisteFinishedMessage = LocalizationProvider.Localize("Sammelkommissionierung_Pickliste_Finished",
                CurrentKommissionierungDomain.PickDaten.PicklisteNr);
            TextBroadcastService.Broadcast(TextBroadcastType.Success, picklisteFinishedMessage);
        }

        /// <summary>
        /// Runs on every pick data change. With no current position the list is finished. Otherwise
        /// the pick page is shown unless ShowIsProcessedDialog returns true; that method is told
        /// whether an AutoStore port is set. Independent of that branch, a positive InventurCreated
        /// also starts a permanent inventory with that value, even after the list has finished.
        /// </summary>
        private void CurrentSammelkommissionierung_OnPickDataChanged()
        {
            var pickDaten = CurrentKommissionierungDomain.PickDaten;
            if (pickDaten == null)
            {
                return;
            }

            if (CurrentKommissionierungDomain?.CurrendPickPos == null)
            {
                PicklisteFinished();
            }
            else if (!ShowIsProcessedDialog(pickDaten, AutoStoreController.AutoStoreDomain.AutoStoreState.HasPortId))
            {
                NavigateToPickArtikel();
            }

            if (pickDaten.InventurCreated > 0)
            {
                PermanentInventurController.Start(pickDaten.InventurCreated, false, AutoStoreController);
            }
        }

        /// <summary>
        /// Shared by the by-id and by-number start requests. In both cases the dialog's cancel
        /// action is the by-number request's Cancel.
        /// </summary>
        private void StartPickliste_OnIsRefreshingChanged(bool isRefreshing)
        {
            if (isRefreshing)
            {
                ProgressService.Show(StartPicklisteProgressDialogId, null,
                    LocalizationProvider.Localize("Kommissionierung_SelectPickliste_StartPickliste_Cancel"),
                    CurrentKommissionierungDomain.StartPicklisteByNumberServiceRequest.Cancel);
            }
            else
            {
                ProgressService.Dismiss(StartPicklisteProgressDialogId);
            }
        }

        /// <summary>
        /// Closes the open popup and reloads the first list mode of the selection page. Nothing is
        /// reloaded if that page was never created.
        /// </summary>
        private void DeletePickliste_OnSucceeded()
        {
            PopupNavigationService.ClosePopup();
            _selectPicklisteViewModel?.PicklistenModes[0].Refresh();
        }

        private void DeletePicklisteServiceRequest_OnIsRefreshingChanged(bool isRefreshing)
        {
            ProgressService.Update(isRefreshing, DeletePicklisteProgressDialogId);
        }

        private void RequestBin_OnIsRefreshingChanged(bool isRefreshing)
        {
            ProgressService.Update(isRefreshing, RequestBinProgressDialogId);
        }

        /// <summary>
        /// The bin id in the message is read from the current position when the request succeeds,
        /// not when it was sent.
        /// </summary>
        private void RequestBin_OnSucceeded()
        {
            TextBroadcastService.Broadcast(TextBroadcastType.Success,
                LocalizationProvider.Localize("Kommissionierung_Autostore_RequestBin_Success", CurrentKommissionierungDomain.CurrendPickPos.AutoStoreBin.BinId));
        }

        /// <summary>
        /// Creates the root page of the flow. Its id is later the target of NavigateBackToStart and
        /// is passed along when the pick page opens.
        /// </summary>
        private void NavigateToSelectPickliste()
        {
            _selectPicklisteViewModel = ViewModelFactory.CreateViewModel<SelectPicklisteViewModel>(CurrentKommissionierungDomain);
            _selectPicklistePageId = NavigateTo(
                "Sammelkommissionierung.SelectPickliste",
                _selectPicklisteViewModel, true, null);
        }

        private void CurrentSammelkommissionierung_OnCreatePickliste()
        {
            NavigateTo("Sammelkommissionierung.CreatePickliste",
                ViewModelFactory.CreateViewModel<CreatePicklisteViewModel>(CurrentKommissionierungDomain), false, null);
        }

        /// <summary>
        /// Loads the current pick into the cut object before the cut page is opened on it.
        /// </summary>
        private void CurrentSammelkommissionierung_OnArtikelZuschneidenRequested()
        {
            CurrentAuftragZuschnitt.SetPickInfo(CurrentKommissionierungDomain);
            NavigateTo("Kommissionierung.CreateSubstes",
                ViewModelFactory.CreateViewModel<CreateSubsetsViewModel>(CurrentAuftragZuschnitt), false, null);
        }

        /// <summary>
        /// This process never allows a bin to be closed or an empty bin to be requested at the
        /// port.
        /// </summary>
        public bool CloseBinEnabled()
        {
            return false;
        }

        public bool RequestEmptyBinEnabled()
        {
            return false;
        }

        /// <summary>
        /// True only when a list and a position are loaded and the bin at the port differs from the
        /// position's bin. Example: port bin 42 with position bin 42 gives false; no bin at the
        /// port with position bin 7 gives true; both missing gives false.
        /// </summary>
        public bool RequestBinEnabled()
        {
            if (CurrentKommissionierungDomain.PickDaten != null && CurrentKommissionierungDomain.CurrendPickPos != null)
            {
                return AutoStoreController.AutoStoreDomain.AutoStoreState?.PortState?.Bin?.BinId != CurrentKommissionierungDomain.CurrendPickPos.AutoStoreBin?.BinId;
            }
            return false;
        }

        /// <summary>
        /// A port change is allowed only while the selection page is the current page; otherwise a
        /// localized reason is returned in error.
        /// </summary>
        public bool ChangePortEnabled(out string error)
        {
            if (NavigationService.GetCurrentViewModel() is SelectPicklisteViewModel)
            {
                error = null;
                return true;
            }
            error = LocalizationProvider.Localize("AutoStore_State_ChangePortRestrictedByProcess");
            return false;
        }

        /// <summary>
        /// Sends the list key and the current position key, and returns quietly when no list is
        /// loaded. Progress and success come back through the handlers registered in
        /// RegisterEvents.
        /// </summary>
        public void RequestBin()
        {
            if (CurrentKommissionierungDomain.PickDaten == null)
            {
                return;
            }

            RequestBinServiceRequest.PicklisteId = CurrentKommissionierungDomain.PickDaten.PicklisteKey;
            RequestBinServiceRequest.PicklistePosId = CurrentKommissionierungDomain.CurrendPickPos.Key;
            RequestBinServiceRequest.Refresh();
        }

        /// <summary>
        /// This process may not end while a port is open.
        /// </summary>
        public bool MayTerminateWithOpenPort()
        {
            return false;
        }
    }
}
