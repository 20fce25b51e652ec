/*
 * Drives the screens of a rolling picking run by reacting to events raised by the current picking
 * domain object. Start opens the cart selection page, and the domain's events decide which page or
 * popup comes next. The central handler CurrentRollendeKommissionierungOnPickDataChanged runs
 * after each pick data change. It chooses between finishing the list, showing a box swap alert,
 * the repack page, the box selection page or the article pick page. Page ids and view models are
 * kept in fields so later navigation can go back to an existing page instead of pushing a new one.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.MobileApp.Shared.Core.ViewModel;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Domain.Sammelkommissionierung;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.Result;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.ViewModel.RollendeKommissionierung;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.Domain.RollendeKommissionierung
{
    public class RollendeKommissionierungController : KommissionierungController<RollendeKommissionierung>
    {
        /// <summary>
        /// Ids of the progress dialogs; the same string is passed when a dialog is shown and when
        /// it is dismissed, so each Show pairs with its Dismiss through these constants.
        /// </summary>
        private const string StartPicklisteProgressDialogId = "RollendeKommissionierung.StartPickliste";
        private const string DeletePicklisteProgressDialogId = "SammelkommissionierungController.DeletePickliste";
        private const string BoxenTauschenProgressDialogId = "RollendeKommissionierungController.BoxenTauschen";
        private const string BoxenUmpackenProgressDialogId = "RollendeKommissionierungController.BoxenUmpacken";

        /// <summary>
        /// Ids of pages pushed by event handlers; the pick data handler compares the current view
        /// model id with these two and does not navigate while either page is current.
        /// </summary>
        private Guid _artikelInBoxViewModelId;
        private Guid _boxenSelectedViewModelId;
        /// <summary>
        /// Kept so a successful manual swap can reset the inputs and go back to this page by its
        /// id.
        /// </summary>
        private BoxenViewModel _boxenTauschenViewModel;
        private Guid _boxenTauschenViewModelId;
        /// <summary>
        /// Page id and view model pairs are reused: the navigate methods first try GoBackTo with
        /// the stored id and create a new view model only when that fails.
        /// </summary>
        private Guid _boxenUmpackenPageId;
        private BoxenUmpackenViewModel _boxenUmpackenViewModel;
        private Guid _pickArtikelPageId;
        private PickArtikelViewModel _pickArtikelViewModel;
        /// <summary>
        /// Guid.Empty until box selection is first opened; NavigateToSelectBox tests the view model
        /// field for null rather than this id.
        /// </summary>
        private Guid _selectBoxId;
        private SelectBoxViewModel _selectBoxViewModel;
        /// <summary>
        /// Id of the first page of the process; the pick and repack pages pass it as the extra
        /// NavigateTo argument, and NavigateBackToStart returns to it.
        /// </summary>
        private Guid _selectPickwagenPageId;
        private SelectPickwagenViewModel _selectPickwagenViewModel;

        public RollendeKommissionierungController(IProcessControllerParams parameters) : base(parameters)
        {
        }

        /// <summary>
        /// Runs the base start before opening the cart selection page as the first screen.
        /// </summary>
        public override void Start()
        {
            base.Start();
            NavigateToSelectPickwagen();
        }

        /// <summary>
        /// Every subscription here has a matching removal in UnRegisterEvents; adding one without
        /// the other leaves the handler attached to the domain object. Exceptions from the start,
        /// swap, repack and delete requests all go to the shared ExceptionHandler.
        /// </summary>
        protected override void RegisterEvents()
        {
            CurrentKommissionierungDomain.OnCreatePickliste += CurrentRollendeKommissionierung_OnCreatePickliste;
            CurrentKommissionierungDomain.OnBoxenRequested += CurrentRollendeKommissionierung_OnBoxenRequested;
            CurrentKommissionierungDomain.OnBoxenSelected += CurrentRollendeKommissionierung_OnBoxenSelected;
            CurrentKommissionierungDomain.OnShowArtikelListSelected += CurrentRollendeKommissionierung_OnShowArtikelListSelected;
            CurrentKommissionierungDomain.OnPickDataChanged += CurrentRollendeKommissionierungOnPickDataChanged;
            CurrentKommissionierungDomain.OnPickArtikelFinished += CurrentRollendeKommissionierungOnPickArtikelFinished;
            CurrentKommissionierungDomain.OnStartPicklisteThrewException += ExceptionHandler.HandleException;
            CurrentKommissionierungDomain.OnStartPicklisteBoxenNotEmpty += CurrentRollendeKommissionierung_OnStartPicklisteBoxenNotEmpty;
            CurrentKommissionierungDomain.OnStartPicklisteExists += CurrentRollendeKommissionierung_OnStartPicklisteExists;
            CurrentKommissionierungDomain.StartPicklisteServiceRequest.OnIsRefreshingChanged += StartPickliste_OnIsRefreshingChanged;
            CurrentKommissionierungDomain.BoxenTauschenServiceRequest.OnSucceeded += BoxenTauschenServiceRequest_OnSucceeded;
            CurrentKommissionierungDomain.BoxenTauschenServiceRequest.OnThrewException += ExceptionHandler.HandleException;
            CurrentKommissionierungDomain.BoxenTauschenServiceRequest.OnIsRefreshingChanged += BoxenTauschenServiceRequest_OnIsRefreshingChanged;
            // For the repack request only exceptions and the refreshing state are handled here; no
            // success handler is attached.
            CurrentKommissionierungDomain.BoxenUmpackenServiceRequest.OnThrewException += ExceptionHandler.HandleException;
            CurrentKommissionierungDomain.BoxenUmpackenServiceRequest.OnIsRefreshingChanged += BoxenUmpackenServiceRequest_OnIsRefreshingChanged;
            CurrentKommissionierungDomain.DeletePicklisteServiceRequest.OnSucceeded += DeletePickliste_OnSucceeded;
            CurrentKommissionierungDomain.DeletePicklisteServiceRequest.OnThrewException += ExceptionHandler.HandleException;
            CurrentKommissionierungDomain.DeletePicklisteServiceRequest.OnIsRefreshingChanged += DeletePicklisteServiceRequest_OnIsRefreshingChanged;
            base.RegisterEvents();
        }

        /// <summary>
        /// Removes exactly the handlers added in RegisterEvents, in the same order, before the base
        /// removal.
        /// </summary>
        protected override void UnRegisterEvents()
        {
            CurrentKommissionierungDomain.OnCreatePickliste -= CurrentRollendeKommissionierung_OnCreatePickliste;
            CurrentKommissionierungDomain.OnBoxenRequested -= CurrentRollendeKommissionierung_OnBoxenRequested;
            CurrentKommissionierungDomain.OnBoxenSelected -= CurrentRollendeKommissionierung_OnBoxenSelected;
            CurrentKommissionierungDomain.OnShowArtikelListSelected -= CurrentRollendeKommissionierung_OnShowArtikelListSelected;
            CurrentKommissionierungDomain.OnPickDataChanged -= CurrentRollendeKommissionierungOnPickDataChanged;
            CurrentKommissionierungDomain.OnPickArtikelFinished -= CurrentRollendeKommissionierungOnPickArtikelFinished;
            CurrentKommissionierungDomain.OnStartPicklisteThrewException -= ExceptionHandler.HandleException;
            CurrentKommissionierungDomain.OnStartPicklisteBoxenNotEmpty -= CurrentRollendeKommissionierung_OnStartPicklisteBoxenNotEmpty;
            CurrentKommissionierungDomain.OnStartPicklisteExists -= CurrentRollendeKommissionierung_OnStartPicklisteExists;
            CurrentKommissionierungDomain.StartPicklisteServiceRequest.OnIsRefreshingChanged -= StartPickliste_OnIsRefreshingChanged;
            CurrentKommissionierungDomain.BoxenTauschenServiceRequest.OnSucceeded -= BoxenTauschenServiceRequest_OnSucceeded;
            CurrentKommissionierungDomain.BoxenTauschenServiceRequest.OnThrewException -= ExceptionHandler.HandleException;
            CurrentKommissionierungDomain.BoxenTauschenServiceRequest.OnIsRefreshingChanged -= BoxenTauschenServiceRequest_OnIsRefreshingChanged;
            CurrentKommissionierungDomain.BoxenUmpackenServiceRequest.OnThrewException -= ExceptionHandler.HandleException;
            CurrentKommissionierungDomain.BoxenUmpackenServiceRequest.OnIsRefreshingChanged -= BoxenUmpackenServiceRequest_OnIsRefreshingChanged;
            CurrentKommissionierungDomain.DeletePicklisteServiceRequest.OnSucceeded -= DeletePickliste_OnSucceeded;
            CurrentKommissionierungDomain.DeletePicklisteServiceRequest.OnThrewException -= ExceptionHandler.HandleException;
            CurrentKommissionierungDomain.DeletePicklisteServiceRequest.OnIsRefreshingChanged -= DeletePicklisteServiceRequest_OnIsRefreshingChanged;
            base.UnRegisterEvents();
        }

        /// <summary>
        /// Reuses the pick page if GoBackTo can still reach it; otherwise it builds a new view
        /// model and pushes it with the cart selection page id.
        /// </summary>
        protected override void NavigateToPickArtikel()
        {
            if (!NavigationService.GoBackTo(_pickArtikelPageId))
            {
                _pickArtikelViewModel = ViewModelFactory.CreateViewModel<PickArtikelViewModel>(CurrentKommissionierungDomain);
                _pickArtikelPageId = NavigateTo("RollendeKommissionierung.PickArtikel", _pickArtikelViewModel, false, _selectPickwagenPageId);
            }

            // Despite the variable name this is a count: with 3 reserved orders the orders text
            // and the storage place are broadcast, with 0 only the storage place.
            var verteilteBestellungenExist = CurrentKommissionierungDomain.PickDaten.AnzahlBestellungen;
            if (verteilteBestellungenExist > 0)
            {
                BroadcastReservierteBestellungenAndLagerPlatz(verteilteBestellungenExist);
            }
            else
            {
                BroadcastLagerPlatz();
            }

            // Runs in both branches, so a reused page also shows the current pick data.
            _pickArtikelViewModel.UpdatePickDatenValues();
        }

        /// <summary>
        /// Falls back to a new cart selection page when GoBackTo returns false.
        /// </summary>
        protected override void NavigateBackToStart()
        {
            if (!NavigationService.GoBackTo(_selectPickwagenPageId))
            {
                NavigateToSelectPickwagen();
            }
        }

        /// <summary>
        /// Uses the message with the list number when one exists; a null or empty number selects
        /// the generic finished message.
        /// </summary>
        protected override void ShowPicklisteFinishedMessage()
        {
            var picklisteNr = CurrentKommissionierungDomain.PickDaten.PicklisteNr;
            var text = string.IsNullOrEmpty(picklisteNr) ? LocalizationProvider.Localize("RollendeKommissionierung_Finished_Message")
                : LocalizationProvider.Localize("RollendeKommissionierung_Pickliste_Finished_Message", picklisteNr);

            TextBroadcastService.Broadcast(TextBroadcastType.Status, text);
        }

        /// <summary>
        /// Overrides the base hook with no action, so a finished cut order changes nothing in this
        /// process.
        /// </summary>
        protected override void OnAuftragZuschnittFinished(decimal stueckzahl, List<SubsetPickInput> subsetAuftragResults, bool fehlmenge)
        {
        }

        /// <summary>
        /// Each request pushes a fresh view model; no id is stored, so later navigation cannot
        /// return to this page by id.
        /// </summary>
        private void CurrentRollendeKommissionierung_OnCreatePickliste()
        {
            var createPicklisteViewModel = ViewModelFactory.CreateViewModel<CreatePicklisteViewModel>(CurrentKommissionierungDomain);
            NavigateTo("RollendeKommissionierung.CreatePickliste", createPicklisteViewModel);
        }

        /// <summary>
        /// Shows the swap progress dialog while the request runs and dismisses it when refreshing
        /// ends.
        /// </summary>
        private void BoxenTauschenServiceRequest_OnIsRefreshingChanged(bool isRefreshing)
        {
            if (isRefreshing)
            {
                ProgressService.Show(BoxenTauschenProgressDialogId);
            }
            else
            {
                ProgressService.Dismiss(BoxenTauschenProgressDialogId);
            }
        }

        /// <summary>
        /// Same pattern for the repack request, using its own dialog id.
        /// </summary>
        private void BoxenUmpackenServiceRequest_OnIsRefreshingChanged(bool isRefreshing)
        {
            if (isRefreshing)
            {
                ProgressService.Show(BoxenUmpackenProgressDialogId);
            }
            else
            {
                ProgressService.Dismiss(BoxenUmpackenProgressDialogId);
            }
        }

        /// <summary>
        /// Closes the popup after a deleted list and reloads the cart list; the null-conditional
        /// skips the refresh if the cart page view model was never created.
        /// </summary>
        private void DeletePickliste_OnSucceeded()
        {
            PopupNavigationService.ClosePopup();
            _selectPickwagenViewModel?.PickwagenListViewModel.Refresh();
        }

        /// <summary>
        /// Passes the flag straight through, so this single call both shows and hides the delete
        /// progress dialog.
        /// </summary>
        private void DeletePicklisteServiceRequest_OnIsRefreshingChanged(bool isRefreshing)
        {
            ProgressService.Update(isRefreshing, DeletePicklisteProgressDialogId);
        }

        /// <summary>
        /// Runs for every pick data change and also as the callback of the box swap alert and of
        /// the continue dialog, so it must cope with being run again on the same data.
        /// </summary>
        private void CurrentRollendeKommissionierungOnPickDataChanged()
        {
            // Does nothing while no domain object or no pick data is present.
            if (CurrentKommissionierungDomain?.PickDaten is not { } pickDaten)
            {
                return;
            }

            var currendPickPos = CurrentKommissionierungDomain.CurrendPickPos;
            // The list counts as finished only when no current position remains and no repack is
            // pending; a pending repack keeps the process open.
            var isFinished = currendPickPos is null && pickDaten.BoxenUmpacken is null;
            if (isFinished)
            {
                PicklisteFinished();
            }

            if (pickDaten.BoxenTauschenResult is not null)
            {
                // The swap result counts as coming from the latest pick article request only when
                // it is the very same object; a result from any other source fails this reference
                // check, gets no message or alert here, and is not cleared.
                var tauschResultFromCurrendPicklistenPosition = CurrentKommissionierungDomain.PickArtikelServiceRequest?.Result?.BoxenTauschenResult;
                if (ReferenceEquals(tauschResultFromCurrendPicklistenPosition, pickDaten.BoxenTauschenResult))
                {
                    // Der Liveserver hat einen automatischen BoxPlatzTausch ausgelöst. Daten löschen.
                    if (pickDaten.BoxenTauschenResult.AreBoxesEmpty)
                    {
                        // Empty boxes only need a status message naming the source box place;
                        // navigation then continues below.
                        var fromBoxPlatzId = pickDaten.BoxenTauschenResult.FromBoxPlatz?.BoxPlatzId;
                        TextBroadcastService.Broadcast(TextBroadcastType.Status, LocalizationProvider.Localize("RollendeKommissionierung_BoxWechsel_Broadcast_text", fromBoxPlatzId));
                    }
                    else
                    {
                        // Non-empty boxes get a blocking alert. The result is cleared before
                        // returning, so the alert callback, which calls this handler again, falls
                        // through to navigation instead of showing the alert a second time.
                        DisplayBoxenTauschenAlert(pickDaten.BoxenTauschenResult);
                        pickDaten.BoxenTauschenResult = null;
                        return;
                    }
                }
            }

            // Navigation is skipped when the list is finished, when ShowIsProcessedDialog returns
            // true, or while the selected boxes page or the articles-in-box page is current, so
            // those pages are not replaced under the user.
            var viewModelId = NavigationService.GetCurrentViewModelId();
            if (!isFinished && !ShowIsProcessedDialog(pickDaten) && viewModelId != _boxenSelectedViewModelId && viewModelId != _artikelInBoxViewModelId)
            {
                // Order of checks: a pending repack wins over a pooled position, which wins over a
                // normal pick.
                if (pickDaten.BoxenUmpacken is not null)
                {
                    NavigateToBoxenUmpacken();
                }
                else if (CurrentKommissionierungDomain.IsPositionPooled(currendPickPos))
                {
                    BroadcastBox();
                    NavigateToSelectBox();
                }
                else
                {
                    NavigateToPickArtikel();
                }
            }

            // Runs independently of the navigation above, even on a finished list, and starts the
            // inventory controller with the value whenever it is positive.
            if (pickDaten.InventurCreated > 0)
            {
                PermanentInventurController.Start(pickDaten.InventurCreated);
            }
        }

        private void BoxenTauschenServiceRequest_OnSucceeded()
        {
            // Returns early unless the request result carries a swap result, and also when that
            // result has a pending repack; in both cases no message and no back navigation happen.
            if (CurrentKommissionierungDomain?.BoxenTauschenServiceRequest?.Result is not { BoxenTauschenResult: { } boxenTauschenResult } pickDaten || pickDaten.BoxenUmpacken is not null)
            {
                return;
            }

            var fromBoxPlatzId = boxenTauschenResult.FromBoxPlatz?.BoxPlatzId;
            var toBoxPlatzId = boxenTauschenResult.ToBoxPlatz?.BoxPlatzId;
            TextBroadcastService.Broadcast(TextBroadcastType.Status, LocalizationProvider.Localize("RollendeKommissionierung_BoxenTauschen_Manuel_Broadcast_text", fromBoxPlatzId, toBoxPlatzId));

            // manueller Boxtausch, Eingabefelder leeren und zurücknavigieren
            _boxenTauschenViewModel.Reset();
            // Returns to the swap page pushed by CurrentRollendeKommissionierung_OnBoxenRequested;
            // the view model field used just above is set only in that handler.
            NavigationService.GoBackTo(_boxenTauschenViewModelId);
        }

        /// <summary>
        /// Plays a control sound and broadcasts the from and to box places before the alert;
        /// pressing OK reruns the pick data handler, which then navigates because the caller has
        /// already cleared the result.
        /// </summary>
        private void DisplayBoxenTauschenAlert(BoxenTauschenResult result)
        {
            var fromBoxPlatzId = result.FromBoxPlatz?.BoxPlatzId;
            var toBoxPlatzId = result.ToBoxPlatz?.BoxPlatzId;

            var title = LocalizationProvider.Localize("RollendeKommissionierung_BoxenTauschen_Title");
            var message = LocalizationProvider.Localize("RollendeKommissionierung_BoxenTauschen_Message", fromBoxPlatzId, toBoxPlatzId);
            var okButton = LocalizationProvider.Localize("RollendeKommissionierung_BoxenTauschen_Ok_Button");

            SoundPlayService.PlaySound(SoundPlaySound.Control);
            TextBroadcastService.Broadcast(TextBroadcastType.Progress, null, LocalizationProvider.Localize("RollendeKommissionierung_BoxenTauschen_Broadcast_text", fromBoxPlatzId, toBoxPlatzId));

            AlertService.DisplayAlert(title, message, okButton, CurrentRollendeKommissionierungOnPickDataChanged);
        }

        /// <summary>
        /// Chooses the singular key only for exactly one order. Without a storage place message
        /// only the orders text is sent; otherwise trailing periods are trimmed before joining, so
        /// "2 orders." and "Place A" become "2 orders. Place A" as the second text.
        /// </summary>
        private void BroadcastReservierteBestellungenAndLagerPlatz(int anzahl)
        {
            var reservierteBestellungenText = LocalizationProvider.Localize(anzahl == 1 ? "RollendeKommissionierung_ReservierteBestellungen_Message_Singular" : "RollendeKommissionierung_ReservierteBestellungen_Message", anzahl);
            var lagerPlatzMessage = GetLagerPlatzMessage();
            if (lagerPlatzMessage == null)
            {
                TextBroadcastService.Broadcast(TextBroadcastType.Status, reservierteBestellungenText);
                return;
            }

            var text = reservierteBestellungenText.TrimEnd('.') + ". " + lagerPlatzMessage;
            TextBroadcastService.Broadcast(TextBroadcastType.Status, reservierteBestellungenText, text);
        }

        /// <summary>
        /// Takes only the first box place of the current position; with no position or no box place
        /// nothing is broadcast.
        /// </summary>
        private void BroadcastBox()
        {
            var boxPlatzId = CurrentKommissionierungDomain?.CurrendPickPos?.BoxPlatz?.FirstOrDefault()?.BoxPlatzId;

            if (boxPlatzId is null)
            {
                return;
            }

            var text = LocalizationProvider.Localize("RollendeKommissionierung_Box_Message", boxPlatzId);

            TextBroadcastService.Broadcast(TextBroadcastType.Progress, null, text);
        }

        /// <summary>
        /// Ignores the event when no article info is set; otherwise it announces the box and opens
        /// box selection, the same steps as for a pooled position in the pick data handler.
        /// </summary>
        private void CurrentRollendeKommissionierungOnPickArtikelFinished()
        {
            if (CurrentKommissionierungDomain.PickArtikelInfo is null)
            {
                return;
            }

            BroadcastBox();
            NavigateToSelectBox();
        }

        /// <summary>
        /// Always builds a new view model and page and replaces the stored id; this is the only
        /// NavigateTo call here that passes true as the third argument.
        /// </summary>
        private void NavigateToSelectPickwagen()
        {
            _selectPickwagenViewModel = ViewModelFactory.CreateViewModel<SelectPickwagenViewModel>(CurrentKommissionierungDomain);
            _selectPickwagenPageId = NavigateTo("RollendeKommissionierung.SelectPickwagen", _selectPickwagenViewModel, true);
        }

        /// <summary>
        /// An existing repack page is reused and its inputs reset; otherwise a new page is pushed
        /// with the cart selection page id.
        /// </summary>
        private void NavigateToBoxenUmpacken()
        {
            if (NavigationService.GoBackTo(_boxenUmpackenPageId))
            {
                _boxenUmpackenViewModel.Reset();
            }
            else
            {
                _boxenUmpackenViewModel = ViewModelFactory.CreateViewModel<BoxenUmpackenViewModel>(CurrentKommissionierungDomain);
                _boxenUmpackenPageId = NavigateTo("RollendeKommissionierung.BoxenUmpacken", _boxenUmpackenViewModel, false, _selectPickwagenPageId);
            }
        }

        /// <summary>
        /// With exactly one box, selection is skipped: that box is confirmed at once by its key and
        /// a status message names its box place, with no page shown. A null or larger box list goes
        /// on to the page.
        /// </summary>
        private void NavigateToSelectBox()
        {
            var boxenViewModels = CurrentKommissionierungDomain.PickDaten.Boxen;
            if (boxenViewModels?.Count == 1)
            {
                // Direkt die einzige Box übernehmen
                var box = boxenViewModels.First();
                CurrentKommissionierungDomain.SelectBoxFinished(box.Key);

                TextBroadcastService.Broadcast(TextBroadcastType.Status, LocalizationProvider.Localize("RollendeKommissionierung_PickInBox_Message", box.BoxPlatzId), ".");
                return;
            }

            // The reset runs before any navigation check, so an already upcoming page also starts
            // from a cleared state.
            _selectBoxViewModel?.Reset();
            if (_selectBoxViewModel != null)
            {
                // Avoids pushing a second box page when navigation to it is already under way.
                if (NavigationService.UpcomingViewModelId == _selectBoxId)
                    return;

                // If the page is current or can be reached by going back, the disappearing and
                // appearing calls are made directly so that the page refreshes in place.
                if (NavigationService.GetCurrentViewModelId() == _selectBoxId ||
                    NavigationService.GoBackTo(_selectBoxId))
                {
                    _selectBoxViewModel.OnDisappearing();
                    _selectBoxViewModel.OnAppearing();
                    return;
                }
            }

            // Reached when no page exists yet or going back failed; the new view model and id
            // replace the old ones.
            _selectBoxViewModel = ViewModelFactory.CreateViewModel<SelectBoxViewModel>(CurrentKommissionierungDomain);
            _selectBoxId = NavigateTo("RollendeKommissionierung.SelectBox", _selectBoxViewModel);
        }

        /// <summary>
        /// Each request creates a new swap page and overwrites the view model and id that the swap
        /// success handler uses.
        /// </summary>
        private void CurrentRollendeKommissionierung_OnBoxenRequested()
        {
            _boxenTauschenViewModel = ViewModelFactory.CreateViewModel<BoxenViewModel>(CurrentKommissionierungDomain);
            _boxenTauschenViewModelId = NavigateTo("RollendeKommissionierung.Boxen", _boxenTauschenViewModel);
        }

        /// <summary>
        /// Wraps each box in its own view model; the stored id makes the pick data handler leave
        /// this page in place.
        /// </summary>
        private void CurrentRollendeKommissionierung_OnBoxenSelected(BoxPlatzAllInfo firstBox, BoxPlatzAllInfo secoundBox)
        {
            var boxSelectedViewModel = ViewModelFactory.CreateViewModel<BoxenSelectedViewModel>(CurrentKommissionierungDomain);
            boxSelectedViewModel.FirstBoxViewModel = ViewModelFactory.CreateViewModel<BoxPlatzAllInfoViewModel>(firstBox);
            boxSelectedViewModel.SecondBoxViewModel = ViewModelFactory.CreateViewModel<BoxPlatzAllInfoViewModel>(secoundBox);

            _boxenSelectedViewModelId = NavigateTo("RollendeKommissionierung.SelectedBoxen", boxSelectedViewModel);
        }

        /// <summary>
        /// The done button text, icon and action all come from whoever raises the event; the id
        /// stored here blocks pick data navigation while the page is current.
        /// </summary>
        private void CurrentRollendeKommissionierung_OnShowArtikelListSelected(BoxPlatz boxPlatz, string doneButtonTitle, string doneIcon, Action doneCommand)
        {
            var artikelInBoxViewModel = ViewModelFactory.CreateViewModel<ArtikelInBoxViewModel>(CurrentKommissionierungDomain);
            artikelInBoxViewModel.SelectedBox = boxPlatz;
            artikelInBoxViewModel.DoneButtonTitle = doneButtonTitle;
            artikelInBoxViewModel.DoneAction = doneCommand;
            artikelInBoxViewModel.DoneButtonIconName = doneIcon;

            _artikelInBoxViewModelId = NavigateTo("RollendeKommissionierung.ArtikelInBox", artikelInBoxViewModel);
        }

        /// <summary>
        /// While a list is starting, the dialog offers a cancel button wired to the start request's
        /// Cancel.
        /// </summary>
        private void StartPickliste_OnIsRefreshingChanged(bool isRefreshing)
        {
            if (isRefreshing)
            {
                var cancelText = LocalizationProvider.Localize("Kommissionierung_SelectPickliste_StartPickliste_Cancel");
                ProgressService.Show(StartPicklisteProgressDialogId, null, cancelText, CurrentKommissionierungDomain.StartPicklisteServiceRequest.Cancel);
            }
            else
            {
                ProgressService.Dismiss(StartPicklisteProgressDialogId);
            }
        }

        /// <summary>
        /// Offers to continue an existing list; accepting runs the pick data handler, and no
        /// callback is passed for the cancel button.
        /// </summary>
        private void CurrentRollendeKommissionierung_OnStartPicklisteExists()
        {
            var title = LocalizationProvider.Localize("RollendeKommissionierung_Fortsetzen_Title");
            var message = LocalizationProvider.Localize("RollendeKommissionierung_Fortsetzen_Message");
            var acceptButtonText = LocalizationProvider.Localize("RollendeKommissionierung_Fortsetzen_Accept_Button");
            var cancelButtonText = LocalizationProvider.Localize("RollendeKommissionierung_Fortsetzen_Cancel_Button");

            AlertService.DisplayAlert(title, message, acceptButtonText, CurrentRollendeKommissionierungOnPickDataChanged, cancelButtonText);
        }

        /// <summary>
        /// Reports non-empty boxes as an error broadcast only; no navigation follows.
        /// </summary>
        private void CurrentRollendeKommissionierung_OnStartPicklisteBoxenNotEmpty()
        {
            var message = LocalizationProvider.Localize("RollendeKommissionierung_SelectPickwagen_Boxen_Not_Empty_Error");
            TextBroadcastService.Broadcast(TextBroadcastType.Error, message);
        }
    }
}
