/*
 * Runs a multi-page relocation workflow on a mobile device. The user picks an Umlagerungsplatz,
 * then a source place, then articles; the goods are posted onto the Umlagerungsplatz, onto a
 * target place, as a complete place, or into another Lager. Domain events on
 * CurrentSammelUmlagerung drive forward navigation, while service request callbacks show or hide
 * one shared progress dialog, broadcast results, reset the model and return to a remembered page.
 * Page ids stored while navigating forward are the targets of those GoBackTo calls. RegisterEvents
 * dereferences the domain model without a null check, so CreateDomainModel must have run before
 * it.
 */
using System;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Result;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung;
using CYLATRO.WMS.MobileApp.ViewModel.SammelUmlagerung;

namespace CYLATRO.WMS.MobileApp.Domain.SammelUmlagerung
{
    public class SammelUmlagerungController : InboundPostProcessController
    {
        /// <summary>
        /// One dialog id is shared by every posting request, so a Dismiss from any request closes
        /// the dialog that any other request opened.
        /// </summary>
        private const string ProgressDialogId = "SammelUmlagerung_AufUmlagerungsPlatz_Buchung";

        /// <summary>
        /// Set each time the article-for-target-place page is opened;
        /// OnUmlagerungAufZielPlatzSucceeded navigates back to this page.
        /// </summary>
        private Guid _selectArtikelForZielPlatzPageId;
        /// <summary>
        /// Set each time the source-place page is opened; most success handlers and the
        /// empty-Umlagerungsplatz handler return to this page.
        /// </summary>
        private Guid _selectQuellLagerPageId;

        /// <summary>
        /// Held so the FindUmlagerungsPlatz observers can be attached to and detached from this
        /// view model's AllLagerPlatzServiceRequest.
        /// </summary>
        private SelectUmlagerungsPlatzViewModel _selectUmlagerungsPlatzViewModel;
        /// <summary>
        /// Kept so a successful posting onto the Umlagerungsplatz can reset the page before
        /// returning to it; the null-conditional calls allow for the page never having been opened.
        /// </summary>
        private SelectQuellLagerPlatzViewModel _selectQuellLagerPlatzViewModel;
        /// <summary>
        /// Reset without a null check in OnUmlagerungAufZielPlatzSucceeded, so that path expects
        /// the article-for-target-place page to have been opened first.
        /// </summary>
        private SelectArtikelForZielPlatzViewModel _selectArtikelForZielPlatzViewModel;

        public SammelUmlagerungController(IProcessControllerParams parameters) : base(parameters)
        {
        }

        /// <summary>
        /// Created in CreateDomainModel and disposed and cleared in DestroyDomainModel; every
        /// handler in this class reads the workflow state from it.
        /// </summary>
        public SammelUmlagerung CurrentSammelUmlagerung { get; protected set; }


        #region Controller Lifecycle

        /// <summary>
        /// Opens the first page after base.Start(); subclasses can change the first page by
        /// overriding NavigateToStart.
        /// </summary>
        public override void Start()
        {
            base.Start();

            NavigateToStart();
        }

        protected virtual void NavigateToStart()
        {
            NavigateToSelectUmlagerungsPlatz();
        }

        #endregion

        #region Domain Model Lifecycle

        protected override void CreateDomainModel()
        {
            // The factory supplies the instance that every view model created below receives, so
            // all pages share one workflow state.
            CurrentSammelUmlagerung = DomainModelFactory.CreateDomainModel<SammelUmlagerung>();
        }

        protected override void DestroyDomainModel()
        {
            // Dispose runs before the reference is cleared; the null-conditional call allows this
            // method to run when no model exists.
            CurrentSammelUmlagerung?.Dispose();
            CurrentSammelUmlagerung = null;
        }

        #endregion

        #region Observing

        /// <summary>
        /// Subscribes to domain events, which move the workflow forward, and to the service
        /// requests of each posting variant, which handle progress, errors and success. Each +=
        /// here has a matching -= in UnRegisterEvents.
        /// </summary>
        protected override void RegisterEvents()
        {
            CurrentSammelUmlagerung.OnUmlagerungsPlatzSelected += CurrentSammelUmlagerung_OnUmlagerungsPlatzSelected;
            CurrentSammelUmlagerung.OnQuellPlatzSelected += CurrentSammelUmlagerung_OnQuellPlatzSelected;
            CurrentSammelUmlagerung.OnZielPlatzRequested += CurrentSammelUmlagerung_OnZielPlatzRequested;
            CurrentSammelUmlagerung.OnAnderesLagerRequested += CurrentSammelUmlagerung_OnAnderesLagerRequested;
            CurrentSammelUmlagerung.OnArtikelAufUmlagerungsPlatzEmpty += CurrentSammelUmlagerung_OnArtikelAufUmlagerungsPlatzEmpty;
            var umlagerungAufUmlagerungsPlatz = CurrentSammelUmlagerung.UmlagerungAufUmlagerungsPlatz;
            umlagerungAufUmlagerungsPlatz.UmlagerungServiceRequest.OnIsRefreshingChanged += OnUmlagerungAufUmlagerungsPlatzIsRefreshingChanged;
            // Errors from the posting onto the Umlagerungsplatz go to the shared ExceptionHandler.
            umlagerungAufUmlagerungsPlatz.UmlagerungServiceRequest.OnThrewException += ExceptionHandler.HandleException;
            umlagerungAufUmlagerungsPlatz.UmlagerungServiceRequest.OnSucceeded += OnUmlagerungAufUmlagerungsPlatzSucceeded;
            umlagerungAufUmlagerungsPlatz.PlatzUmlagerungServiceRequest.OnIsRefreshingChanged += OnUmlagerungIsRefreshingChanged;
            umlagerungAufUmlagerungsPlatz.PlatzUmlagerungServiceRequest.OnThrewException += ExceptionHandler.HandleException;
            umlagerungAufUmlagerungsPlatz.PlatzUmlagerungServiceRequest.OnSucceeded += OnPlatzUmlagerungAufUmlagerungsPlatzSucceeded;
            var umlagerungAufZielPlatz = CurrentSammelUmlagerung.UmlagerungAufZielPlatz;
            umlagerungAufZielPlatz.OnArtikelSelected += OnUmlagerungAufZielPlatzArtikelSelected;
            umlagerungAufZielPlatz.OnKompletterPlatzSelected += OnUmlagerungAufZielPlatzKompletterPlatzSelected;
            umlagerungAufZielPlatz.UmlagerungServiceRequest.OnIsRefreshingChanged += OnUmlagerungIsRefreshingChanged;
            umlagerungAufZielPlatz.UmlagerungServiceRequest.OnThrewException += ExceptionHandler.HandleException;
            umlagerungAufZielPlatz.UmlagerungServiceRequest.OnSucceeded += OnUmlagerungAufZielPlatzSucceeded;
            umlagerungAufZielPlatz.PlatzUmlagerungServiceRequest.OnIsRefreshingChanged += OnUmlagerungIsRefreshingChanged;
            // This failure is routed to the inherited HandleException, not to ExceptionHandler;
            // the matching removal in UnRegisterEvents must name the same method, or the delegate
            // stays attached.
            umlagerungAufZielPlatz.PlatzUmlagerungServiceRequest.OnThrewException += HandleException;
            umlagerungAufZielPlatz.PlatzUmlagerungServiceRequest.OnSucceeded += OnPlatzUmlagerungAufZielPlatzSucceeded;
            var platzInLagerUmlagerungServiceRequest = CurrentSammelUmlagerung.PlatzInLagerUmlagerungServiceRequest;
            platzInLagerUmlagerungServiceRequest.OnIsRefreshingChanged += OnUmlagerungIsRefreshingChanged;
            platzInLagerUmlagerungServiceRequest.OnThrewException += ExceptionHandler.HandleException;
            platzInLagerUmlagerungServiceRequest.OnSucceeded += OnPlatzInLagerUmlagerungSucceeded;
        }

        /// <summary>
        /// Delegate removal only takes off the exact method that was added, so this list has to
        /// mirror RegisterEvents. The null guard covers calls after DestroyDomainModel has cleared
        /// the model.
        /// </summary>
        protected override void UnRegisterEvents()
        {
            if (CurrentSammelUmlagerung == null)
                return;

            CurrentSammelUmlagerung.OnUmlagerungsPlatzSelected -= CurrentSammelUmlagerung_OnUmlagerungsPlatzSelected;
            CurrentSammelUmlagerung.OnQuellPlatzSelected -= CurrentSammelUmlagerung_OnQuellPlatzSelected;
            CurrentSammelUmlagerung.OnZielPlatzRequested -= CurrentSammelUmlagerung_OnZielPlatzRequested;
            CurrentSammelUmlagerung.OnAnderesLagerRequested -= CurrentSammelUmlagerung_OnAnderesLagerRequested;
            CurrentSammelUmlagerung.OnArtikelAufUmlagerungsPlatzEmpty -= CurrentSammelUmlagerung_OnArtikelAufUmlagerungsPlatzEmpty;

            var umlagerungAufUmlagerungsPlatz = CurrentSammelUmlagerung.UmlagerungAufUmlagerungsPlatz;
            umlagerungAufUmlagerungsPlatz.UmlagerungServiceRequest.OnIsRefreshingChanged -= OnUmlagerungAufUmlagerungsPlatzIsRefreshingChanged;
            umlagerungAufUmlagerungsPlatz.UmlagerungServiceRequest.OnThrewException -= ExceptionHandler.HandleException;
            umlagerungAufUmlagerungsPlatz.UmlagerungServiceRequest.OnSucceeded -= OnUmlagerungAufUmlagerungsPlatzSucceeded;
            umlagerungAufUmlagerungsPlatz.PlatzUmlagerungServiceRequest.OnIsRefreshingChanged -= OnUmlagerungIsRefreshingChanged;
            umlagerungAufUmlagerungsPlatz.PlatzUmlagerungServiceRequest.OnThrewException -= ExceptionHandler.HandleException;
            umlagerungAufUmlagerungsPlatz.PlatzUmlagerungServiceRequest.OnSucceeded -= OnPlatzUmlagerungAufUmlagerungsPlatzSucceeded;

            var umlagerungAufZielPlatz = CurrentSammelUmlagerung.UmlagerungAufZielPlatz;
            umlagerungAufZielPlatz.OnArtikelSelected -= OnUmlagerungAufZielPlatzArtikelSelected;
            umlagerungAufZielPlatz.OnKompletterPlatzSelected -= OnUmlagerungAufZielPlatzKompletterPlatzSelected;
            umlagerungAufZielPlatz.UmlagerungServiceRequest.OnIsRefreshingChanged -= OnUmlagerungIsRefreshingChanged;
            umlagerungAufZielPlatz.UmlagerungServiceRequest.OnThrewException -= ExceptionHandler.HandleException;
            umlagerungAufZielPlatz.UmlagerungServiceRequest.OnSucceeded -= OnUmlagerungAufZielPlatzSucceeded;
            umlagerungAufZielPlatz.PlatzUmlagerungServiceRequest.OnIsRefreshingChanged -= OnUmlagerungIsRefreshingChanged;
            umlagerungAufZielPlatz.PlatzUmlagerungServiceRequest.OnThrewException -= HandleException;
            umlagerungAufZielPlatz.PlatzUmlagerungServiceRequest.OnSucceeded -= OnPlatzUmlagerungAufZielPlatzSucceeded;

            var platzInLagerUmlagerungServiceRequest = CurrentSammelUmlagerung.PlatzInLagerUmlagerungServiceRequest;
            platzInLagerUmlagerungServiceRequest.OnIsRefreshingChanged -= OnUmlagerungIsRefreshingChanged;
            platzInLagerUmlagerungServiceRequest.OnThrewException -= ExceptionHandler.HandleException;
            platzInLagerUmlagerungServiceRequest.OnSucceeded -= OnPlatzInLagerUmlagerungSucceeded;

            // Also detaches the Umlagerungsplatz lookup observers, in case that request never
            // reported success or failure.
            RemoveObserversFromFindUmlagerungsPlatz();
        }

        #endregion

        /// <summary>
        /// Article info exists only after the posting to the target place has succeeded; in any
        /// other request state this returns null. A caller must pass an index inside
        /// SammelWarenBuchung.Artikel, or the indexer throws.
        /// </summary>
        protected override WarenBuchungArtikelInfoWithArtikelKey GetArtikelInfo(int index = 0)
        {
            var artikelInfo = CurrentSammelUmlagerung.UmlagerungAufZielPlatz.UmlagerungServiceRequest.RequestStatus == ServiceRequestStatus.Succeeded
                ? CurrentSammelUmlagerung.UmlagerungAufZielPlatz.UmlagerungServiceRequest.SammelWarenBuchung.Artikel[index]
                : null;
            return artikelInfo;
        }

        /// <summary>
        /// Re-sends the posting to the target place with warnings ignored. The complete-place
        /// request is chosen when KompletterPlatzEnabled is set, the per-article request otherwise,
        /// so only the variant the user started is retried.
        /// </summary>
        protected override void PostAnyway()
        {
            if (CurrentSammelUmlagerung.UmlagerungAufZielPlatz.KompletterPlatzEnabled)
            {
                CurrentSammelUmlagerung.UmlagerungAufZielPlatz.PlatzUmlagerungServiceRequest.IgnoreWarnings = true;
                CurrentSammelUmlagerung.UmlagerungAufZielPlatz.PlatzUmlagerungServiceRequest.Refresh();
            }
            else
            {
                CurrentSammelUmlagerung.UmlagerungAufZielPlatz.UmlagerungServiceRequest.IgnoreWarnings = true;
                CurrentSammelUmlagerung.UmlagerungAufZielPlatz.UmlagerungServiceRequest.Refresh();
            }
        }

        #region SammelUmlagerungDomain Eventhandlers

        /// <summary>
        /// Once the user chooses an Umlagerungsplatz, the source-place page follows.
        /// </summary>
        protected virtual void CurrentSammelUmlagerung_OnUmlagerungsPlatzSelected()
        {
            NavigateToSelectQuellLagerPlatz();
        }

        /// <summary>
        /// Once a source place is chosen, the article selection for the Umlagerungsplatz follows.
        /// </summary>
        protected virtual void CurrentSammelUmlagerung_OnQuellPlatzSelected()
        {
            NavigateToSelectArtikelForUmlagerungsPlatz();
        }

        #endregion

        #region Buchung Eventhandlers

        /// <summary>
        /// Handles the per-article posting onto the Umlagerungsplatz. The null-conditional chain
        /// and both guards quietly skip the handler when the model, source place or result is
        /// missing.
        /// </summary>
        protected virtual void OnUmlagerungAufUmlagerungsPlatzSucceeded()
        {
            var umlagerungAufUmlagerungsPlatz = CurrentSammelUmlagerung?.UmlagerungAufUmlagerungsPlatz;
            if (umlagerungAufUmlagerungsPlatz?.QuellLagerPlatz == null)
                return;

            var result = umlagerungAufUmlagerungsPlatz.UmlagerungServiceRequest?.Result;
            if (result == null)
                return;

            // Only an empty, non-null error list counts as success. A null list makes the
            // comparison false, so it goes to the failure branch.
            if (result.FehlerBeiArtikelEingabe?.Count == 0)
            {
                BroadcastBuchungSuccess(result, "Umlagerung_Buchung_Success", "Umlagerung_Buchung_Success_Speech");

                // The model and the source-place page are reset before the page is shown again, so
                // the user starts the next source place from a clean form.
                CurrentSammelUmlagerung.ResetAfterUmlagerungAufUmlagerungsPlatz();
                _selectQuellLagerPlatzViewModel?.Reset();
                NavigationService.GoBackTo(_selectQuellLagerPageId);

                // The permanent inventory is started for the source place of the finished posting,
                // after navigation has already returned to the source-place page.
                if (result.PermanentInventurPossible)
                    PermanentInventurController.Start(umlagerungAufUmlagerungsPlatz.UmlagerungServiceRequest.QuellplatzKey);
            }
            else
            {
                // The failure text combines the quantity that did post, the place name and the
                // number of failed article entries. For example, 5 posted and 2 failed entries
                // gives one message containing 5, the name and 2.
                var failureMessage = LocalizationProvider.Localize(
                    "SammelUmlagerung_AufUmlagerungsPlatz_Buchung_FehlerBeimBuchen",
                    result.ErfolgreichGebuchteMenge,
                    result.WarenLagerPlatzName,
                    result.FehlerBeiArtikelEingabe?.Count);
                TextBroadcastService.Broadcast(TextBroadcastType.ExceptionDuringOperation, failureMessage);
            }
        }

        /// <summary>
        /// Handles the complete-place posting onto the Umlagerungsplatz. It has no error-list
        /// check, and it ends the same way as the per-article success path.
        /// </summary>
        protected virtual void OnPlatzUmlagerungAufUmlagerungsPlatzSucceeded()
        {
            if (CurrentSammelUmlagerung.UmlagerungAufUmlagerungsPlatz.QuellLagerPlatz == null)
                return;

            BroadcastUmlagerungAufUmlagerungsPlatzSuccessForKomplettenPlatz();

            CurrentSammelUmlagerung.ResetAfterUmlagerungAufUmlagerungsPlatz();
            _selectQuellLagerPlatzViewModel?.Reset();
            NavigationService.GoBackTo(_selectQuellLagerPageId);

            var platzUmlagerungServiceRequest = CurrentSammelUmlagerung.UmlagerungAufUmlagerungsPlatz.PlatzUmlagerungServiceRequest;
            // Result is dereferenced without a null check, so this line expects the succeeded
            // request to carry a result.
            if (platzUmlagerungServiceRequest.Result.PermanentInventurPossible)
                PermanentInventurController.Start(platzUmlagerungServiceRequest.QuellplatzKey, false);
        }

        /// <summary>
        /// Handles the per-article posting to a target place. Any errors are broadcast and the user
        /// stays on the current page to correct them.
        /// </summary>
        protected virtual void OnUmlagerungAufZielPlatzSucceeded()
        {
            if (CurrentSammelUmlagerung?.UmlagerungAufZielPlatz?.QuellLagerPlatz == null)
                return;

            var result = CurrentSammelUmlagerung?.UmlagerungAufZielPlatz?.UmlagerungServiceRequest?.Result;
            if (result == null)
                return;

            // With a null error list the comparison is false, so the posting is handled as a
            // success.
            if (result.FehlerBeiArtikelEingabe?.Count > 0)
            {
                BroadcastBuchungError(result, "SammelUmlagerung_AufZielPlatz_Buchung_FehlerBeimBuchen");
                return;
            }

            BroadcastUmlagerungAufZielPlatzSuccess();

            // With false, the model is reset for the per-article case; the user returns to the
            // article list for the same target place to move more articles.
            CurrentSammelUmlagerung.ResetAfterUmlagerungAufZielPlatz(false);
            _selectArtikelForZielPlatzViewModel.Reset();
            NavigationService.GoBackTo(_selectArtikelForZielPlatzPageId);

            if (result.PermanentInventurPossible)
                PermanentInventurController.Start(CurrentSammelUmlagerung.UmlagerungAufZielPlatz.UmlagerungServiceRequest.QuellplatzKey);
        }

        /// <summary>
        /// A complete place has been moved, so nothing is left to pick from it; the flow returns to
        /// the source-place page instead of the article list.
        /// </summary>
        protected virtual void OnPlatzUmlagerungAufZielPlatzSucceeded()
        {
            if (CurrentSammelUmlagerung.UmlagerungAufZielPlatz.QuellLagerPlatz == null)
                return;

            BroadcastUmlagerungAufZielPlatzSuccessForKomplettenPlatz();

            CurrentSammelUmlagerung.ResetAfterUmlagerungAufZielPlatz(true);
            NavigationService.GoBackTo(_selectQuellLagerPageId);

            var platzUmlagerungServiceRequest = CurrentSammelUmlagerung.UmlagerungAufZielPlatz.PlatzUmlagerungServiceRequest;
            if (platzUmlagerungServiceRequest.Result.PermanentInventurPossible)
                PermanentInventurController.Start(platzUmlagerungServiceRequest.QuellplatzKey, false);
        }


        #endregion

        #region Navigation

        /// <summary>
        /// Each call builds a fresh view model. The lookup observers are attached to it so the
        /// first completed place search can select the place automatically; replaceRoot defaults to
        /// true for the start page.
        /// </summary>
        protected void NavigateToSelectUmlagerungsPlatz(bool replaceRoot = true)
        {
            _selectUmlagerungsPlatzViewModel = ViewModelFactory.CreateViewModel<SelectUmlagerungsPlatzViewModel>(CurrentSammelUmlagerung);
            RemoveObserversFromFindUmlagerungsPlatz();
            AddObserversToFindUmlagerungsPlatz();
            NavigateTo("SammelUmlagerung.SelectUmlagerungsPlatz", _selectUmlagerungsPlatzViewModel, replaceRoot);
        }

        #endregion

        /// <summary>
        /// The target place name goes through the speech formatter before it is put into the
        /// on-screen text. The spoken text has no parameters. ZielLagerPlatz must be set, because
        /// its Name is read without a null check.
        /// </summary>
        private void BroadcastUmlagerungAufUmlagerungsPlatzSuccessForKomplettenPlatz()
        {
            var zielLagerPlatzName = TextToSpeechFormatter.FormatLagerplatz(CurrentSammelUmlagerung
                .UmlagerungAufUmlagerungsPlatz
                .ZielLagerPlatz.Name);

            var broadcastText = LocalizationProvider.Localize(
                "SammelUmlagerung_AufUmlagerungsPlatz_PlatzBuchung_Success",
                zielLagerPlatzName);
            var broadcastSpeechText = LocalizationProvider.Localize(
                "SammelUmlagerung_AufUmlagerungsPlatz_PlatzBuchung_Success_Speech");
            TextBroadcastService.Broadcast(TextBroadcastType.OperationFinished, broadcastText,
                broadcastSpeechText);
        }

        /// <summary>
        /// Uses the same localization keys as the per-article posting onto the Umlagerungsplatz,
        /// but takes the result of the target-place request.
        /// </summary>
        private void BroadcastUmlagerungAufZielPlatzSuccess()
        {
            BroadcastBuchungSuccess(
                CurrentSammelUmlagerung?.UmlagerungAufZielPlatz?.UmlagerungServiceRequest?.Result,
                "Umlagerung_Buchung_Success",
                "Umlagerung_Buchung_Success_Speech");
        }

        /// <summary>
        /// When no target place name is available, the spoken text is also used as the on-screen
        /// text, so a message is still shown.
        /// </summary>
        private void BroadcastUmlagerungAufZielPlatzSuccessForKomplettenPlatz()
        {
            var zielPlatzName = CurrentSammelUmlagerung?.UmlagerungAufZielPlatz?.ZielLagerPlatz?.Name;
            var speechText = LocalizationProvider.Localize("SammelUmlagerung_AufZielPlatz_PlatzBuchung_Success_Speech");
            var broadcastText = zielPlatzName != null
                ? LocalizationProvider.Localize("SammelUmlagerung_AufZielPlatz_PlatzBuchung_Success", zielPlatzName)
                : speechText;

            TextBroadcastService.Broadcast(TextBroadcastType.OperationFinished, broadcastText, speechText);
        }

        /// <summary>
        /// Handles moving a whole place into another Lager. It returns without action while no
        /// ZielLager is set, because the broadcast needs its name.
        /// </summary>
        private void OnPlatzInLagerUmlagerungSucceeded()
        {
            if (CurrentSammelUmlagerung.ZielLager == null)
                return;

            BroadcastPlatzUmlagerungInLagerSuccess();

            CurrentSammelUmlagerung.ResetAfterUmlagerungInLager();
            NavigationService.GoBackTo(_selectQuellLagerPageId);

            var platzInLagerUmlagerungServiceRequest = CurrentSammelUmlagerung.PlatzInLagerUmlagerungServiceRequest;
            // A missing result counts as no inventory possible, so a null Result does not throw
            // here.
            if (platzInLagerUmlagerungServiceRequest.Result?.PermanentInventurPossible ?? false)
                PermanentInventurController.Start(platzInLagerUmlagerungServiceRequest.QuellplatzKey, false);
        }

        private void BroadcastPlatzUmlagerungInLagerSuccess()
        {
            var broadcastText = LocalizationProvider.Localize(
                "SammelUmlagerung_AufZielPlatz_PlatzInLagerBuchung_Success",
                CurrentSammelUmlagerung.ZielLager.Name);
            var broadcastSpeechText =
                LocalizationProvider.Localize("SammelUmlagerung_AufZielPlatz_PlatzInLagerBuchung_Success_Speech");
            TextBroadcastService.Broadcast(TextBroadcastType.OperationFinished, broadcastText, broadcastSpeechText);
        }

        /// <summary>
        /// Shared by every posting request except the per-article posting onto the
        /// Umlagerungsplatz. Show and Dismiss both use ProgressDialogId.
        /// </summary>
        private void OnUmlagerungIsRefreshingChanged(bool isRefreshing)
        {
            if (isRefreshing)
                ProgressService.Show(ProgressDialogId);
            else
                ProgressService.Dismiss(ProgressDialogId);
        }

        /// <summary>
        /// Does the same as OnUmlagerungIsRefreshingChanged, but it is a separate method, so that
        /// request's subscription is added and removed on its own.
        /// </summary>
        private void OnUmlagerungAufUmlagerungsPlatzIsRefreshingChanged(bool isRefreshing)
        {
            if (isRefreshing)
                ProgressService.Show(ProgressDialogId);
            else
                ProgressService.Dismiss(ProgressDialogId);
        }

        /// <summary>
        /// Requested from the domain model when the user moves on from the Umlagerungsplatz to
        /// posting onto a target place.
        /// </summary>
        private void CurrentSammelUmlagerung_OnZielPlatzRequested()
        {
            NavigateToSelectArtikelForZielPlatz();
        }

        /// <summary>
        /// Leads to the Lager selection used for moving a place into another Lager.
        /// </summary>
        private void CurrentSammelUmlagerung_OnAnderesLagerRequested()
        {
            NavigateToSelectLager();
        }

        /// <summary>
        /// Builds and resets a new view model on each visit and records the page id. Several
        /// success handlers, and the empty-Umlagerungsplatz handler, return to that id.
        /// </summary>
        private void NavigateToSelectQuellLagerPlatz()
        {
            _selectQuellLagerPlatzViewModel =
                ViewModelFactory.CreateViewModel<SelectQuellLagerPlatzViewModel>(CurrentSammelUmlagerung);
            _selectQuellLagerPlatzViewModel.Reset();

            _selectQuellLagerPageId =
                NavigateTo("SammelUmlagerung.SelectQuellLagerPlatz", _selectQuellLagerPlatzViewModel);
        }

        /// <summary>
        /// No reference is kept here; this page is left through the success handlers' GoBackTo
        /// calls.
        /// </summary>
        private void NavigateToSelectArtikelForUmlagerungsPlatz()
        {
            var selectArtikelForUmlagerungsPlatzViewModel =
                ViewModelFactory.CreateViewModel<SelectArtikelForUmlagerungsPlatzViewModel>(CurrentSammelUmlagerung);
            NavigateTo("SammelUmlagerung.SelectArtikelForUmlagerungsPlatz", selectArtikelForUmlagerungsPlatzViewModel);
        }

        /// <summary>
        /// The page id is recorded so that a successful per-article posting to a target place can
        /// return here.
        /// </summary>
        private void NavigateToSelectArtikelForZielPlatz()
        {
            _selectArtikelForZielPlatzViewModel =
                ViewModelFactory.CreateViewModel<SelectArtikelForZielPlatzViewModel>(CurrentSammelUmlagerung);

            _selectArtikelForZielPlatzPageId =
                NavigateTo("SammelUmlagerung.SelectArtikelForZielPlatz", _selectArtikelForZielPlatzViewModel);
        }

        private void NavigateToSelectLager()
        {
            var selectLagerViewModel = ViewModelFactory.CreateViewModel<SelectLagerViewModel>(CurrentSammelUmlagerung);

            NavigateTo("SammelUmlagerung.SelectLager", selectLagerViewModel);
        }

        #region FindUmlagerungsPlatz

        /// <summary>
        /// The null guard allows this to run before any Umlagerungsplatz page exists.
        /// </summary>
        private void AddObserversToFindUmlagerungsPlatz()
        {
            if (_selectUmlagerungsPlatzViewModel == null)
                return;

            _selectUmlagerungsPlatzViewModel.AllLagerPlatzServiceRequest.OnThrewException +=
                FindUmlagerungsPlatz_OnThrewException;
            _selectUmlagerungsPlatzViewModel.AllLagerPlatzServiceRequest.OnSucceeded +=
                FindUmlagerungsPlatz_OnSucceeded;
        }

        /// <summary>
        /// Safe to call repeatedly; removing a handler that is not attached leaves the event
        /// unchanged.
        /// </summary>
        private void RemoveObserversFromFindUmlagerungsPlatz()
        {
            if (_selectUmlagerungsPlatzViewModel == null)
                return;

            _selectUmlagerungsPlatzViewModel.AllLagerPlatzServiceRequest.OnThrewException -=
                FindUmlagerungsPlatz_OnThrewException;
            _selectUmlagerungsPlatzViewModel.AllLagerPlatzServiceRequest.OnSucceeded -=
                FindUmlagerungsPlatz_OnSucceeded;
        }

        /// <summary>
        /// Detaches after a failed lookup, so a later refresh of the same request will not
        /// auto-select.
        /// </summary>
        private void FindUmlagerungsPlatz_OnThrewException(Exception e)
        {
            RemoveObserversFromFindUmlagerungsPlatz();
        }

        /// <summary>
        /// Observers are removed before auto-selection, so only the first successful lookup after
        /// the page is created can choose a place for the user.
        /// </summary>
        private void FindUmlagerungsPlatz_OnSucceeded()
        {
            RemoveObserversFromFindUmlagerungsPlatz();

            AutoSelectUmlagerungsPlatz();
        }

        /// <summary>
        /// Selects a place only when exactly one exists. With one result it is assigned to the
        /// model; with zero or two results the user has to choose.
        /// </summary>
        private void AutoSelectUmlagerungsPlatz()
        {
            var umlagerungsPlaetze = _selectUmlagerungsPlatzViewModel.AllLagerPlatzServiceRequest.ResultList;

            if (umlagerungsPlaetze.Count != 1)
                return;

            CurrentSammelUmlagerung.UmlagerungsPlatz = umlagerungsPlaetze.First();
        }

        #endregion

        #region UmlagerungAufZielPlatz Events

        /// <summary>
        /// An article list was chosen for the target-place posting, so the target place is picked
        /// for those articles.
        /// </summary>
        private void OnUmlagerungAufZielPlatzArtikelSelected()
        {
            NavigateToSelectZielLagerPlatzForArtikelList();
        }

        /// <summary>
        /// The whole place is being moved, so the target place is picked for the complete place.
        /// </summary>
        private void OnUmlagerungAufZielPlatzKompletterPlatzSelected()
        {
            NavigateToSelectZielLagerPlatzForKomplettenPlatz();
        }

        #endregion

        #region UmlagerungAufZielPlatz Navigations

        /// <summary>
        /// The view model shares CurrentSammelUmlagerung, so the chosen place goes straight into
        /// the workflow state.
        /// </summary>
        private void NavigateToSelectZielLagerPlatzForArtikelList()
        {
            var selectZielLagerPlatzForArtikelListViewModel =
                ViewModelFactory.CreateViewModel<SelectZielLagerPlatzForArtikelListViewModel>(CurrentSammelUmlagerung);
            NavigateTo("SammelUmlagerung.SelectZielLagerPlatzForArtikelList",
                selectZielLagerPlatzForArtikelListViewModel);
        }

        /// <summary>
        /// Like the article-list variant, but its page handles the complete-place posting.
        /// </summary>
        private void NavigateToSelectZielLagerPlatzForKomplettenPlatz()
        {
            var selectZielLagerPlatzForKomplettenPlatzViewModel = ViewModelFactory.CreateViewModel<SelectZielLagerPlatzForKomplettenPlatzViewModel>(CurrentSammelUmlagerung);
            NavigateTo("SammelUmlagerung.SelectZielLagerPlatzForKomplettenPlatz", selectZielLagerPlatzForKomplettenPlatzViewModel);
        }

        /// <summary>
        /// Once no articles remain on the Umlagerungsplatz, the flow returns to the source-place
        /// page recorded in NavigateToSelectQuellLagerPlatz.
        /// </summary>
        private void CurrentSammelUmlagerung_OnArtikelAufUmlagerungsPlatzEmpty()
        {
            NavigationService.GoBackTo(_selectQuellLagerPageId);
        }

        #endregion
    }
}
