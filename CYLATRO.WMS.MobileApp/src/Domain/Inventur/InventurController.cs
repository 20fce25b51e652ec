/*
 * Runs an inventory count on the mobile app. It creates an InventurDomain, subscribes to its
 * events and service requests, and turns them into page navigation, progress dialogs, alerts and
 * error handling. Start makes the inventory list the root page. The domain then drives the flow:
 * starting leads to storage-location selection, a selected location leads to the counting page,
 * and a finished count leads back to location selection, with optional prompts to mark the
 * inventory counted and to book it. StartWithInventur enters from another process and records the
 * page it came from, which suppresses the list page and lets FinishCurrentInventur return there.
 * As an IAutoStoreProcess it offers no bin or port actions.
 */
using System;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Core;
using static CYLATRO.WMS.MobileApp.Model.Berechtigung;
using CYLATRO.WMS.MobileApp.Model.Inventur;
using CYLATRO.WMS.MobileApp.ViewModel;
using CYLATRO.WMS.MobileApp.ViewModel.Inventur;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Model.AutoStore;
using CYLATRO.WMS.MobileApp.Service.Requests;

namespace CYLATRO.WMS.MobileApp.Domain.Inventur
{
    /// <summary>
    /// Handed to AutoStoreDomain as its process, so that domain can query the IAutoStoreProcess
    /// members at the end of this class.
    /// </summary>
    public class InventurController : ProcessController, IAutoStoreProcess
    {
        /// <summary>
        /// Each id keys its own progress dialog, so showing or hiding the dialog of one service
        /// request never closes the dialog of another.
        /// </summary>
        private const string StartProgressDialogId = "InventurController.Start";
        private const string SelectLagerPlatzProgressDialogId = "InventurController.SelectLagerPlatz";
        private const string SaveArtikelProgressDialogId = "InventurController.SaveArtikel";
        private const string AddLagerplatzProgressDialogId = "InventurController.AddLagerplatz";
        private const string BucheInventurProgressDialogId = "InventurController.BucheInventur";
        private const string AbortInventurProgressDialogId = "InventurController.AbortInventur";
        private const string SetInventurGezaehltProgressDialogId = "InventurController.SetInventurGezaehlt";

        /// <summary>
        /// Id returned by NavigateTo for the inventory list page. GoBackTo uses it after an
        /// inventory is marked counted or booked. It stays Guid.Empty until the list page is first
        /// built.
        /// </summary>
        private Guid _selectInventurPageId;
        /// <summary>
        /// Id of the location-selection page, kept so repeated visits go back to that page instead
        /// of stacking new copies.
        /// </summary>
        private Guid _selectLagerPlatzPageId;
        /// <summary>
        /// Kept so it can be reset after each count. It is null until the location page is first
        /// built, hence the null-conditional calls.
        /// </summary>
        private SelectLagerPlatzViewModel _selectLagerPlatzViewModel;
        /// <summary>
        /// Source of the list view model that is refreshed after booking. It stays null when the
        /// process was entered through StartWithInventur, because no list page is built then.
        /// </summary>
        private SelectInventurViewModel _selectInventurViewModel;

        /// <summary>
        /// Lets the PermanentInventur right authorize booking as well. Start sets it to false;
        /// StartWithInventur takes it from its argument.
        /// </summary>
        private bool _isPermanentInventur;

        /// <summary>
        /// In diese Seite wird am Ende der Inventur zurückgekehrt.
        ///
        /// Null, falls die Inventur von der Inventur-Seite gestartet wurde.
        ///
        /// Wenn die Inventur aus einem anderen Prozess gestartet wurde, wird hier die daraufhin angezeigte Seite gespeichert.
        /// </summary>
        private Guid? _pageIdBeforeInventur;

        public InventurController(IProcessControllerParams parameters)
            : base(parameters)
        {
        }

        /// <inheritdoc />
        public InventurDomain CurrentInventur { get; private set; }

        /// <inheritdoc />
        public override void Start()
        {
            base.Start();
            // Cleared so that NavigateToSelectInventur builds the list page and
            // FinishCurrentInventur does nothing for a process started here.
            _pageIdBeforeInventur = null;
            _isPermanentInventur = false;
            NavigateToSelectInventur(true);

            // This entry calls StartProcess, while StartWithInventur assigns CurrentProcess
            // directly.
            AutoStoreController.AutoStoreDomain.StartProcess(this);
        }

        /// <inheritdoc />
        public void StartWithInventur(CYLATRO.WMS.MobileApp.Model.Inventur.Inventur inventur, bool isPermanentInventur)
        {
            base.Start();
            // Stores the page the calling process is showing. A value here makes
            // NavigateToSelectInventur return early and makes FinishCurrentInventur go back to
            // this page.
            _pageIdBeforeInventur = NavigationService.GetCurrentViewModelId();
            _isPermanentInventur = isPermanentInventur;
            // Dereferences CurrentInventur, so the domain model must exist once base.Start has
            // returned. The inventory is set directly instead of being picked on the list page.
            CurrentInventur.Inventur = inventur;
            CurrentInventur.IsPermanentInventur = isPermanentInventur;
            AutoStoreController.AutoStoreDomain.CurrentProcess = this;
        }

        /// <inheritdoc />
        public override bool CanTerminate()
        {
            // Termination is refused only while an inventory is selected and AutoStoreDomain also
            // refuses. The alert has a single button with no action, so the process stays open. In
            // every other case the base class decides.
            if (CurrentInventur.Inventur != null && !AutoStoreController.AutoStoreDomain.CanTerminate())
            {
                AlertService.DisplayAlert(
                    LocalizationProvider.Localize("Inventur_CantCloseAutostoreInventur_Title"),
                    LocalizationProvider.Localize("Inventur_CantCloseAutostoreInventur_Message"),
                    LocalizationProvider.Localize("Inventur_CantCloseAutostoreInventur_Cancel"),
                    null
                );

                return false;
            }

            return base.CanTerminate();
        }

        /// <inheritdoc />
        protected override void CreateDomainModel()
        {
            this.CurrentInventur = this.DomainModelFactory.CreateDomainModel<InventurDomain>();
        }

        /// <inheritdoc />
        protected override void DestroyDomainModel()
        {
            // The null-conditional call lets this run even when no model was created. Afterwards,
            // any handler that dereferences CurrentInventur would throw.
            this.CurrentInventur?.Dispose();
            this.CurrentInventur = null;
        }

        /// <inheritdoc />
        protected override void RegisterEvents()
        {
            // Every subscription here has a matching removal in UnRegisterEvents. Adding one
            // without the other would leave a handler attached to a domain model that has been
            // disposed.
            this.CurrentInventur.StartInventurServiceRequest.OnThrewException += this.StartInventurServiceRequest_OnThrewException;
            this.CurrentInventur.StartInventurServiceRequest.OnIsRefreshingChanged += this.StartInventurServiceRequest_OnIsRefreshingChanged;
            this.CurrentInventur.OnInventurStarted += this.CurrentInventur_OnInventurStarted;

            this.CurrentInventur.SelectLagerPlatzServiceRequest.OnThrewException += this.SelectLagerPlatzServiceRequest_OnThrewException;
            this.CurrentInventur.SelectLagerPlatzServiceRequest.OnIsRefreshingChanged += this.SelectLagerPlatzServiceRequest_OnIsRefreshingChanged;
            this.CurrentInventur.OnLagerplatzSelected += this.CurrentInventur_OnLagerplatzSelected;

            this.CurrentInventur.SaveArtikelServiceRequest.OnThrewException += SaveArtikelServiceRequest_OnThrewException;
            this.CurrentInventur.SaveArtikelServiceRequest.OnIsRefreshingChanged += SaveArtikelServiceRequest_OnIsRefreshingChanged;
            this.CurrentInventur.OnCountArtikelDone += this.CurrentInventur_OnCountArtikelDone;
            this.CurrentInventur.OnInventurSetGezaehlt += this.CurrentInventur_OnInventurSetGezaehlt;
            this.CurrentInventur.OnInventurGebucht += this.CurrentInventur_OnInventurGebucht;

            this.CurrentInventur.OnInventurBuchen += this.CurrentInventur_OnInventurBuchen;

            this.CurrentInventur.OnFinishInventur += this.FinishCurrentInventur;

            // Failures when adding a location or booking get no special handling and go straight
            // to the shared exception handler.
            this.CurrentInventur.AddLagerplatzToInventurServiceRequest.OnThrewException += this.ExceptionHandler.HandleException;
            this.CurrentInventur.AddLagerplatzToInventurServiceRequest.OnIsRefreshingChanged += this.AddLagerplatzToInventurServiceRequest_OnIsRefreshingChanged;

            // A successful booking returns to the list page; see
            // BucheInventurServiceRequest_OnSucceeded.
            this.CurrentInventur.BucheInventurServiceRequest.OnSucceeded += this.BucheInventurServiceRequest_OnSucceeded;
            this.CurrentInventur.BucheInventurServiceRequest.OnThrewException += this.ExceptionHandler.HandleException;
            this.CurrentInventur.BucheInventurServiceRequest.OnIsRefreshingChanged += this.BucheInventurServiceRequest_OnIsRefreshingChanged;

            this.CurrentInventur.AbortInventurServiceRequest.OnThrewException += this.AbortInventurServiceRequest_OnThrewException;
            this.CurrentInventur.AbortInventurServiceRequest.OnIsRefreshingChanged += this.AbortInventurServiceRequest_OnIsRefreshingChanged;

            this.CurrentInventur.SetInventurGezaehltServiceRequest.OnIsRefreshingChanged += this.SetInventurGezaehltServiceRequest_OnIsRefreshingChanged;
        }

        /// <inheritdoc />
        protected override void UnRegisterEvents()
        {
            // Mirrors RegisterEvents line for line; keep the two lists in sync.
            this.CurrentInventur.StartInventurServiceRequest.OnThrewException -= this.StartInventurServiceRequest_OnThrewException;
            this.CurrentInventur.StartInventurServiceRequest.OnIsRefreshingChanged -= this.StartInventurServiceRequest_OnIsRefreshingChanged;
            this.CurrentInventur.OnInventurStarted -= this.CurrentInventur_OnInventurStarted;

            this.CurrentInventur.SelectLagerPlatzServiceRequest.OnThrewException -= this.SelectLagerPlatzServiceRequest_OnThrewException;
            this.CurrentInventur.SelectLagerPlatzServiceRequest.OnIsRefreshingChanged -= this.SelectLagerPlatzServiceRequest_OnIsRefreshingChanged;
            this.CurrentInventur.OnLagerplatzSelected -= this.CurrentInventur_OnLagerplatzSelected;

            this.CurrentInventur.SaveArtikelServiceRequest.OnThrewException -= this.SaveArtikelServiceRequest_OnThrewException;
            this.CurrentInventur.SaveArtikelServiceRequest.OnIsRefreshingChanged -= this.SaveArtikelServiceRequest_OnIsRefreshingChanged;
            this.CurrentInventur.OnCountArtikelDone -= this.CurrentInventur_OnCountArtikelDone;
            this.CurrentInventur.OnInventurSetGezaehlt -= this.CurrentInventur_OnInventurSetGezaehlt;
            this.CurrentInventur.OnInventurGebucht -= this.CurrentInventur_OnInventurGebucht;

            this.CurrentInventur.OnInventurBuchen -= this.CurrentInventur_OnInventurBuchen;

            this.CurrentInventur.OnFinishInventur -= this.FinishCurrentInventur;

            // Removing this.ExceptionHandler.HandleException works because delegates built from
            // the same target and method compare equal.
            this.CurrentInventur.AddLagerplatzToInventurServiceRequest.OnThrewException -= this.ExceptionHandler.HandleException;
            this.CurrentInventur.AddLagerplatzToInventurServiceRequest.OnIsRefreshingChanged -= this.AddLagerplatzToInventurServiceRequest_OnIsRefreshingChanged;

            this.CurrentInventur.BucheInventurServiceRequest.OnSucceeded -= this.BucheInventurServiceRequest_OnSucceeded;
            this.CurrentInventur.BucheInventurServiceRequest.OnThrewException -= this.ExceptionHandler.HandleException;
            this.CurrentInventur.BucheInventurServiceRequest.OnIsRefreshingChanged -= this.BucheInventurServiceRequest_OnIsRefreshingChanged;

            this.CurrentInventur.AbortInventurServiceRequest.OnThrewException -= this.AbortInventurServiceRequest_OnThrewException;
            this.CurrentInventur.AbortInventurServiceRequest.OnIsRefreshingChanged -= this.AbortInventurServiceRequest_OnIsRefreshingChanged;

            this.CurrentInventur.SetInventurGezaehltServiceRequest.OnIsRefreshingChanged -= this.SetInventurGezaehltServiceRequest_OnIsRefreshingChanged;
        }

        /// <summary>
        /// Navigiert zur Auswahl-Seite für Lagerplätze.
        /// </summary>
        protected virtual void NavigateToSelectLagerPlatz()
        {
            // If the earlier page can still be reached, it is reused together with its view model.
            // On the first call, or when it is gone, a new page is built.
            if (NavigationService.GoBackTo(_selectLagerPlatzPageId))
            {
                return;
            }

            // Replaces the cached view model, so later Reset calls reach the page that is actually
            // shown.
            _selectLagerPlatzViewModel = ViewModelFactory.CreateViewModel<SelectLagerPlatzViewModel>(CurrentInventur);

            _selectLagerPlatzPageId = NavigateTo("Inventur.SelectLagerPlatz", _selectLagerPlatzViewModel);
        }

        /// <summary>
        /// Navigiert zur Zähl-Seite für Artikel.
        /// </summary>
        protected virtual void NavigateToCountArtikel()
        {
            // Set before the page is created, so the new counting page starts in the saved state.
            this.CurrentInventur.AllChangesSaved = true;

            // Unlike the location page, a new counting page is built each time and its id is not
            // kept.
            var viewModel = ViewModelFactory.CreateViewModel<CountArtikelViewModel>(CurrentInventur);
            NavigateTo("Inventur.CountArtikel", viewModel);
        }

        /// <summary>
        /// Wird aufgerufen wenn InventurDomain das Ereignis OnCountArtikelDone auslöst.
        /// </summary>
        /// <param name="lastPlatzGezaehlt">
        /// True, wenn der letzte Artikel eines Lagerplatzes gezählt wurde.
        /// </param>
        protected virtual void CurrentInventur_OnCountArtikelDone(bool lastPlatzGezaehlt)
        {
            // Clears the cached location page and the domain's current location before going back,
            // so the next location starts from an empty form.
            _selectLagerPlatzViewModel?.Reset();

            CurrentInventur.LagerPlatz = null;
            NavigateToSelectLagerPlatz();

            // Shown after navigation, so the prompt appears over the location page. Accepting
            // marks the inventory counted; cancelling does nothing.
            if (lastPlatzGezaehlt)
            {
                this.DisplayGezahltInventurAlert();
            }
        }

        private void CurrentInventur_OnInventurSetGezaehlt()
        {
            // With replaceRoot false, this goes back to the existing list page or rebuilds it. It
            // does nothing when the process was entered from another one.
            _selectInventurViewModel?.Reset();
            this.NavigateToSelectInventur(false);
        }

        private void CurrentInventur_OnInventurGebucht()
        {
            // FinishCurrentInventur only moves when the process was entered from another one. The
            // refresh updates the list so the booked inventory's state is shown.
            this.FinishCurrentInventur();
            this.RefreshInventurList();
        }

        private void RefreshInventurList()
        {
            // Both steps are null-conditional, so nothing happens when no list page was ever
            // built.
            var inventurListViewModel = _selectInventurViewModel?.InventurListViewModel;
            inventurListViewModel?.Refresh();
        }

        private void DisplayGezahltInventurAlert()
        {
            var alertTitle = LocalizationProvider.Localize("Inventur_GezaehltAlert_Title");
            var alertMessage = LocalizationProvider.Localize("Inventur_GezaehltAlert_Message");
            var alertButtonAccept = LocalizationProvider.Localize("Inventur_GezaehltAlert_Accept");
            var alertButtonCancel = LocalizationProvider.Localize("Inventur_GezaehltAlert_Cancel");

            // The accept action is bound to the CurrentInventur instance that exists when the
            // alert is displayed.
            this.AlertService.DisplayAlert(alertTitle, alertMessage, alertButtonAccept, this.CurrentInventur.SetInventurGezaehlt, alertButtonCancel, null);
        }

        /// <summary>
        /// Wird aufgerufen wenn InventurDomain das Ereignis OnInventurBuchen auslöst.
        /// </summary>
        private void CurrentInventur_OnInventurBuchen(CYLATRO.WMS.MobileApp.Model.Inventur.Inventur inventur, bool showError)
        {
            // The InventurBuchen right is always enough; the PermanentInventur right counts only
            // for a permanent inventory. A missing AuthorizationDomain or UserState gives false.
            // Example: a user with only PermanentInventur gets true on a permanent inventory and
            // false on a regular one.
            var userHasAccess =
                (this.AuthorizationDomain?.UserState?.HasRight(MobileRechtKey.InventurBuchen) ?? false)
                || (_isPermanentInventur && (this.AuthorizationDomain?.UserState?.HasRight(MobileRechtKey.PermanentInventur) ?? false));

            if (userHasAccess)
            {
                var alertTitle = LocalizationProvider.Localize("Inventur_Abschliessen_Title");
                var alertMessage = LocalizationProvider.Localize("Inventur_Abschliessen_Message");
                var alertButtonAccept = LocalizationProvider.Localize("Inventur_Abschliessen_Accept");
                var alertButtonCancel = LocalizationProvider.Localize("Inventur_Abschliessen_Cancel");

                // Accepting opens the booking page for the event's inventory. Cancelling calls
                // FinishCurrentInventur, which only returns to the calling page when there is one.
                AlertService.DisplayAlert(
                    alertTitle,
                    alertMessage,
                    alertButtonAccept,
                    () => NavigateToBucheInventur(inventur),
                    alertButtonCancel,
                    this.FinishCurrentInventur
                );
            }
            else
            {
                // Without the right, showError broadcasts an error and keeps the current page.
                // Otherwise the count ends silently through FinishCurrentInventur.
                if (showError)
                {
                    var message = LocalizationProvider.Localize("Inventur_Abschliessen_Forbidden");
                    TextBroadcastService.Broadcast(TextBroadcastType.Error, message);
                }
                else
                {
                    this.FinishCurrentInventur();
                }
            }
        }

        /// <summary>
        /// Wird aufgerufen, wenn InventurDomain::StartInventur() gestartet wurde.
        /// </summary>
        private void CurrentInventur_OnInventurStarted()
        {
            NavigateToSelectLagerPlatz();
        }

        /// <summary>
        /// Wird aufgerufen wenn domain::OnLagerplatzSelected ausgelöst wird.
        /// </summary>
        private void CurrentInventur_OnLagerplatzSelected()
        {
            NavigateToCountArtikel();
        }

        private void StartInventurServiceRequest_OnIsRefreshingChanged(bool isRefreshing)
        {
            if (isRefreshing)
            {
                // Only the start request gets a cancellable dialog: its cancel button cancels the
                // request. The Dismiss call below closes the dialog through the same id.
                ProgressService.Show(
                    StartProgressDialogId,
                    LocalizationProvider.Localize("StartInventurProgress_Title"),
                    LocalizationProvider.Localize("StartInventurProgress_Cancel"),
                    () => CurrentInventur.StartInventurServiceRequest.Cancel()
                );
            }
            else
            {
                ProgressService.Dismiss(StartProgressDialogId);
            }
        }

        private void StartInventurServiceRequest_OnThrewException(Exception obj)
        {
            ExceptionHandler.HandleException(obj);
        }

        private void SelectLagerPlatzServiceRequest_OnIsRefreshingChanged(bool isRefreshing)
        {
            // The other requests show or hide their dialog with a single Update call that takes
            // the refreshing flag.
            ProgressService.Update(isRefreshing, SelectLagerPlatzProgressDialogId);
        }

        private void SelectLagerPlatzServiceRequest_OnThrewException(Exception obj)
        {
            // Three conditions must all hold: a ForbiddenContentException, an inventory created on
            // the mobile, and a message equal to the server-localized not-found text. The user is
            // then offered to add the location through AddLagerplatz. The match depends on the
            // server message and LocalizeServer producing the same string. This check dereferences
            // CurrentInventur.Inventur.
            if (obj is ForbiddenContentException && CurrentInventur.Inventur.IsCreatedMobile &&
                obj.Message == this.LocalizationProvider.LocalizeServer("Inventur_Platz_NotFound"))
            {
                AlertService.DisplayAlert(
                    LocalizationProvider.LocalizeServer("Inventur_Platz_NotFound"),
                    LocalizationProvider.Localize("Inventur_AddLagerplatz_Message"),
                    LocalizationProvider.Localize("Inventur_AddLagerplatz_Accept"),
                    this.CurrentInventur.AddLagerplatz,
                    LocalizationProvider.Localize("Inventur_AddLagerplatz_Cancel"),
                    null
                );
            }
            else
            {
                // Any other failure goes to the shared exception handler.
                ExceptionHandler.HandleException(obj);
            }
        }

        private void SaveArtikelServiceRequest_OnIsRefreshingChanged(bool isRefreshing)
        {
            ProgressService.Update(isRefreshing, SaveArtikelProgressDialogId);
        }

        private void SaveArtikelServiceRequest_OnThrewException(Exception exception)
        {
            // When AutoStoreDomain reports a missing content code, the user picks a content value.
            // It is written into the pending booking's CloseBinOptions and the same request is
            // refreshed, so the save runs again with its other data unchanged.
            if (AutoStoreController.AutoStoreDomain.IsContentCodeMissing(exception))
            {
                AutoStoreController.ShowContentCapacityChoice(content =>
                {
                    CurrentInventur.SaveArtikelServiceRequest.InventurBuchung.AutoStoreWarenBuchung.CloseBinOptions
                        .Content = content;
                    CurrentInventur.SaveArtikelServiceRequest.Refresh();
                });
            }
            else
            {
                ExceptionHandler.HandleException(exception);
            }
        }

        private void AddLagerplatzToInventurServiceRequest_OnIsRefreshingChanged(bool isRefreshing)
        {
            ProgressService.Update(isRefreshing, AddLagerplatzProgressDialogId);
        }

        private void BucheInventurServiceRequest_OnIsRefreshingChanged(bool isRefreshing)
        {
            ProgressService.Update(isRefreshing, BucheInventurProgressDialogId);
        }

        private void AbortInventurServiceRequest_OnIsRefreshingChanged(bool isRefreshing)
        {
            ProgressService.Update(isRefreshing, AbortInventurProgressDialogId);
        }

        private void SetInventurGezaehltServiceRequest_OnIsRefreshingChanged(bool isRefreshing)
        {
            ProgressService.Update(isRefreshing, SetInventurGezaehltProgressDialogId);
        }

        private void BucheInventurServiceRequest_OnSucceeded()
        {
            // Returns to the list page through its stored id. With Guid.Empty, meaning no list
            // page was built, the target is whatever GoBackTo does with that id.
            NavigationService.GoBackTo(_selectInventurPageId);
        }

        private void AbortInventurServiceRequest_OnThrewException(Exception exception)
        {
            // The exact type is compared, so a NotFoundException is ignored silently but a
            // subclass of it is still handled.
            if (exception.GetType() != typeof(NotFoundException))
            {
                // Same content-code recovery as the article save, applied to the abort request's
                // AutoStoreWarenBuchung.
                if (this.AutoStoreController.AutoStoreDomain.IsContentCodeMissing(exception))
                {
                    this.AutoStoreController.ShowContentCapacityChoice(content =>
                    {
                        this.CurrentInventur.AbortInventurServiceRequest.AutoStoreWarenBuchung.CloseBinOptions.Content =
                            content;

                        this.CurrentInventur.AbortInventurServiceRequest.Refresh();
                    });
                }
                else
                {
                    this.ExceptionHandler.HandleException(exception);
                }
            }
        }

        /// <summary>
        /// Navigiert zur Liste der Inventuren
        /// </summary>
        /// <param name="replaceRoot">
        /// TRUE, um die Haupt-Seite des Prozesses zu setzen, d.h. alle Seiten der Inventur werden entfernt.
        /// FALSE, um zur Inventuren--Seite zu navigieren, falls der Nutzer die manuell gelöscht hat.
        /// </param>
        private void NavigateToSelectInventur(bool replaceRoot)
        {
            // When the process was entered from another one, the list page is never shown.
            if (_pageIdBeforeInventur.HasValue)
            {
                return;
            }

            // Without replaceRoot, a reachable list page is reused. Otherwise execution falls
            // through and builds a new one that does not replace the root.
            if (!replaceRoot && NavigationService.GoBackTo(_selectInventurPageId))
            {
                return;
            }

            _selectInventurViewModel = ViewModelFactory.CreateViewModel<SelectInventurViewModel>(CurrentInventur);
            // The stored id lets later GoBackTo calls find this page.
            _selectInventurPageId = NavigateTo("Inventur.SelectInventur", _selectInventurViewModel, replaceRoot);
        }

        /// <summary>
        /// Navigiert zur Seite an der die Inventur geschlossen werden kann.
        /// </summary>
        private void NavigateToBucheInventur(CYLATRO.WMS.MobileApp.Model.Inventur.Inventur inventur)
        {
            var inventurBuchenViewModel = ViewModelFactory.CreateViewModel<InventurBuchenViewModel>(CurrentInventur);
            // The id comes from the inventory passed with the event.
            inventurBuchenViewModel.InventurId = inventur.Key;

            // The posting page is pushed after the page stored before the count, so the count's
            // pages above that page are removed. With a null value, it is pushed on the list page.
            NavigationService.NavigateTo(
                this,
                "Inventur.InventurBuchen",
                inventurBuchenViewModel,
                NavigationOptions.Push,
                _pageIdBeforeInventur
            );
        }

        private void FinishCurrentInventur()
        {
            // Also the OnFinishInventur handler. It only navigates when the process was entered
            // from another one; otherwise the current page stays.
            if (_pageIdBeforeInventur.HasValue)
            {
                NavigationService.GoBackTo(_pageIdBeforeInventur.Value);
            }
        }

        #region AutostoreController handling

        /// <summary>
        /// All three bin actions report false, so none is offered during an inventory.
        /// </summary>
        public bool CloseBinEnabled()
        {
            return false;
        }

        public bool RequestEmptyBinEnabled()
        {
            return false;
        }

        public bool RequestBinEnabled()
        {
            return false;
        }

        public bool ChangePortEnabled(out string error)
        {
            // The error text is always the process restriction message, and changing the port is
            // always refused.
            error = LocalizationProvider.Localize("AutoStore_State_ChangePortRestrictedByProcess");
            return false;
        }

        public void RequestBin()
        {
            // Pairs with RequestBinEnabled returning false; reaching this line raises
            // NotSupportedException.
            throw new NotSupportedException();
        }

        public bool MayTerminateWithOpenPort()
        {
            // An open port is allowed only for a permanent inventory. With no domain model, the
            // result is false.
            return CurrentInventur?.IsPermanentInventur ?? false;
        }

        #endregion
    }
}
