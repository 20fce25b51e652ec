/*
 * Runs the goods-receipt flow as a chain of pages that the domain model's events open one after
 * another. Start opens the order-or-supplier page, selecting one opens the article page, and
 * selecting an article or delivery-advice package leads to the storage-location step, which a
 * configured default location can skip. The base controller's hooks create and dispose the
 * Wareneingang model, and RegisterEvents and UnRegisterEvents attach and detach the same set of
 * handlers. When the einlagerung request succeeds, the result is broadcast as an error or a
 * success, and a success resets the model and returns to the article page. Overdelivery,
 * purchase-price entry and article notes receive a continuation callback, which runs only once the
 * user confirms or nothing needs asking.
 */
namespace CYLATRO.WMS.MobileApp.Domain.Wareneingang
{
    using System;
    using CYLATRO.MobileApp.Shared.Core;
    using CYLATRO.WMS.MobileApp.Model;
    using CYLATRO.WMS.MobileApp.Model.Artikel;
    using CYLATRO.WMS.MobileApp.Model.Result;
    using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
    using CYLATRO.WMS.MobileApp.ViewModel.Wareneingang;

    /// <summary>
    /// Provides a controller class for wareneingang process.
    /// </summary>
    public class WareneingangController : InboundPostProcessController
    {
        /// <summary>
        /// One key is used for both Show and Dismiss, so the dialog closed when refreshing ends is
        /// the one opened when it began.
        /// </summary>
        private const string ProgressDialogId = "WareneingangEinlagerung";

        /// <summary>
        /// Both are set in NavigateToSelectBestellungOrLieferant and used when the order or
        /// supplier is closed, so that handler needs Start to have run first.
        /// </summary>
        private Guid _selectBestellungOrLieferantPageId;
        private SelectBestellungOrLieferantViewModel _selectBestellungOrLieferantViewModel;
        /// <summary>
        /// Holds the continuation while the purchase-price popup is open; OnEinkaufswertEnterd runs
        /// it and then clears it.
        /// </summary>
        private Action _continueActionAfterPopupClosed;

        /// <summary>
        /// Initializes a new instance of the <see cref="WareneingangController"/> class.
        /// </summary>
        /// <param name="parameters">An instance of the controller params class</param>
        public WareneingangController(IProcessControllerParams parameters)
            : base(parameters)
        {
        }

        /// <summary>
        /// Gets an instance of the current wareneingang model class.
        /// </summary>
        public Wareneingang CurrentWareneingang { get; private set; }

        /// <summary>
        /// Gets an instance of the current select artikel view model class.
        /// </summary>
        protected SelectArtikelViewModel SelectArtikelViewModel { get; private set; }

        /// <summary>
        /// Gets the id of the current select artikel page.
        /// </summary>
        protected Guid SelectArtikelPageId { get; private set; }

        /// <inheritdoc />
        public override void Start()
        {
            base.Start();
            // Only the first page is opened here; each later page is opened by an event handler
            // below.
            this.NavigateToSelectBestellungOrLieferant();
        }

        /// <inheritdoc cref="InboundPostProcessController.CreateDomainModel" />
        protected override void CreateDomainModel()
        {
            // Its counterpart DestroyDomainModel disposes this instance and clears the property.
            this.CurrentWareneingang = this.DomainModelFactory.CreateDomainModel<Wareneingang>();
        }

        /// <inheritdoc cref="InboundPostProcessController.DestroyDomainModel" />
        protected override void DestroyDomainModel()
        {
            // The null-conditional makes destroying without a created model a no-op; afterwards
            // the success handler's null checks make it return early.
            this.CurrentWareneingang?.Dispose();
            this.CurrentWareneingang = null;
        }

        /// <inheritdoc cref="InboundPostProcessController.RegisterEvents" />
        protected override void RegisterEvents()
        {
            // Each subscription here has a matching unsubscription in UnRegisterEvents, and the
            // two lists must change together or handlers stay attached to the model.
            this.CurrentWareneingang.OnBestellungOrLieferantSelected += this.CurrentWareneingang_OnBestellungOrLieferantSelected;
            this.CurrentWareneingang.OnArtikelSelected += this.CurrentWareneingang_OnArtikelSelected;
            this.CurrentWareneingang.OnLieferAvisPaketSelected += this.CurrentWareneingang_OnLieferAvisPaketSelected;
            this.CurrentWareneingang.OnUeberlieferung += this.CurrentWareneingang_OnUeberlieferung;
            this.CurrentWareneingang.OnBestellungOrLieferantAbgeschlossen += this.CurrentWareneingang_OnBestellungOrLieferantAbgeschlossen;
            // The request's events are reached through the model, so EinlagerungServiceRequest
            // must already exist when this runs.
            this.CurrentWareneingang.EinlagerungServiceRequest.OnSucceeded += this.CurrentWareneingang_OnEinlagerungSucceeded;
            this.CurrentWareneingang.EinlagerungServiceRequest.OnThrewException += this.CurrentWareneingang_OnEinlagerungThrewException;
            this.CurrentWareneingang.EinlagerungServiceRequest.OnIsRefreshingChanged += this.CurrentWareneingang_OnEinlagerungIsRefreshingChanged;

            this.CurrentWareneingang.OnEnterEinkaufswert += this.OnEnterEinkaufswert;
            this.CurrentWareneingang.OnEinkaufswertEnterd += this.OnEinkaufswertEnterd;
            this.CurrentWareneingang.OnDisplayHinweise += this.OnDisplayHinweise;
        }

        /// <inheritdoc cref="InboundPostProcessController.UnRegisterEvents" />
        protected override void UnRegisterEvents()
        {
            // CurrentWareneingang is dereferenced without a null check, so this must run before
            // DestroyDomainModel clears it.
            this.CurrentWareneingang.OnBestellungOrLieferantSelected -= this.CurrentWareneingang_OnBestellungOrLieferantSelected;
            this.CurrentWareneingang.OnArtikelSelected -= this.CurrentWareneingang_OnArtikelSelected;
            this.CurrentWareneingang.OnLieferAvisPaketSelected -= this.CurrentWareneingang_OnLieferAvisPaketSelected;
            this.CurrentWareneingang.OnUeberlieferung -= this.CurrentWareneingang_OnUeberlieferung;
            this.CurrentWareneingang.OnBestellungOrLieferantAbgeschlossen -= this.CurrentWareneingang_OnBestellungOrLieferantAbgeschlossen;
            this.CurrentWareneingang.EinlagerungServiceRequest.OnSucceeded -= this.CurrentWareneingang_OnEinlagerungSucceeded;
            this.CurrentWareneingang.EinlagerungServiceRequest.OnThrewException -= this.CurrentWareneingang_OnEinlagerungThrewException;
            this.CurrentWareneingang.EinlagerungServiceRequest.OnIsRefreshingChanged -= this.CurrentWareneingang_OnEinlagerungIsRefreshingChanged;

            this.CurrentWareneingang.OnEnterEinkaufswert -= this.OnEnterEinkaufswert;
            this.CurrentWareneingang.OnEinkaufswertEnterd -= this.OnEinkaufswertEnterd;
            this.CurrentWareneingang.OnDisplayHinweise -= this.OnDisplayHinweise;
        }

        /// <inheritdoc cref="InboundPostProcessController.GetArtikelInfo(int)" />
        protected override WarenBuchungArtikelInfoWithArtikelKey GetArtikelInfo(int index = 0)
        {
            // Reads the article list of the booking the request currently holds; an index past its
            // end throws, and the default 0 returns the first article.
            return this.CurrentWareneingang.EinlagerungServiceRequest.Einlagerung.Artikel[index];
        }

        /// <inheritdoc cref="InboundPostProcessController.PostAnyway" />
        protected override void PostAnyway()
        {
            // Sends the request again with its current booking and warnings ignored; the flag is
            // not reset here.
            this.CurrentWareneingang.EinlagerungServiceRequest.IgnoreWarnings = true;
            this.CurrentWareneingang.EinlagerungServiceRequest.Refresh();
        }

        /// <summary>
        /// Respond to the event of wareneingang model indicating that the einlagerung service request was successful.
        /// </summary>
        protected virtual void CurrentWareneingang_OnEinlagerungSucceeded()
        {
            // The result is null when the model or request is gone, or when the request has no
            // result, and then nothing happens.
            var einlagerungsResult = this.CurrentWareneingang?.EinlagerungServiceRequest?.Result;

            if (einlagerungsResult == null)
            {
                return;
            }

            // Any article error reports the whole booking as failed; neither the model nor the
            // pages are reset and no navigation happens.
            if (einlagerungsResult.FehlerBeiArtikelEingabe.Count > 0)
            {
                this.BroadcastBuchungError(einlagerungsResult, "Wareneingang_Einlagerung_FehlerBeimBuchen");
            }
            else
            {
                // A booked package and a single booking use different text keys for the display
                // and the speech output.
                if (einlagerungsResult.ErfolgreichGebuchtesPaket != null)
                {
                    this.BroadcastBuchungSuccessPaket(einlagerungsResult, "StockIn_Success_Paket", "StockIn_Success_Speech_Paket");
                }
                else
                {
                    this.BroadcastBuchungSuccess(einlagerungsResult, "StockIn_Success", "StockIn_Success_Speech");
                }

                // The model is reset first, then the article view model, and only then is the
                // article page shown again.
                this.CurrentWareneingang.ResetAfterEinlagerung();

                this.SelectArtikelViewModel.Reset();

                // If the article page is already on top, its lifecycle is replayed by
                // OnDisappearing then OnAppearing so it runs its appearing logic again; otherwise
                // GoBackTo returns to it.
                if (this.NavigationService.GetCurrentViewModelId() == this.SelectArtikelPageId)
                {
                    this.SelectArtikelViewModel.OnDisappearing();
                    this.SelectArtikelViewModel.OnAppearing();
                }
                else
                {
                    this.NavigationService.GoBackTo(this.SelectArtikelPageId);
                }
            }
        }

        /// <summary>
        /// Broadcasts einlagerungs success message using the TextBroadcastService.
        /// </summary>
        /// <param name="result">An instance of the einlagerungs result class.</param>
        /// <param name="buchungSuccessText">An identifier key for the success message text.</param>
        /// <param name="buchungSuccessSpeechText">An identifier key for the success message text for speech synthesis.</param>
        protected void BroadcastBuchungSuccessPaket(EinlagerungResult result, string buchungSuccessText, string buchungSuccessSpeechText)
        {
            var title = this.LocalizationProvider.Localize("Buchung_Success");

            // A null speech key falls back to the display key, so both texts then use the same
            // entry.
            var speechTextKey = buchungSuccessSpeechText ?? buchungSuccessText;

            var lagerPlatz = result.WarenLagerPlatzName;

            // In a WMS lager the display text uses the display key; otherwise the speech key is
            // used for the display as well.
            var text = this.LocalizationProvider.Localize(this.IsWmsLager ? buchungSuccessText : speechTextKey, lagerPlatz);
            var message = title + " " + text;

            // Only in a WMS lager is the location name passed through the speech formatter;
            // otherwise the raw name goes into the speech text.
            var formattedLagerPlatz = this.IsWmsLager ? TextToSpeechFormatter.FormatLagerplatz(lagerPlatz) : lagerPlatz;
            var speechText = this.LocalizationProvider.Localize(speechTextKey, formattedLagerPlatz);

            // The display message carries the localized title in front, while the speech text is
            // sent without it.
            this.TextBroadcastService.Broadcast(TextBroadcastType.SuccessMessage, message, speechText);
        }

        /// <summary>
        /// Navigates to the select warenlagerplatz page.
        /// </summary>
        protected virtual void NavigateToSelectLagerPlatz()
        {
            // The value is null if AuthorizationDomain or UserState is null, and null > 0 is
            // false, so null, 0 or a negative key all lead to the page; a key of 17 sets location
            // 17 directly.
            var defaultLagerPlatzKey = this.AuthorizationDomain?.UserState?.Options.WeWarenLagerPlatz;
            if (defaultLagerPlatzKey > 0)
            {
                // Only the key is filled in, and no page is shown for this step.
                this.CurrentWareneingang.LagerPlatz = new Model.WarenLagerPlatz.WarenLagerPlatz
                {
                    Key = (int)defaultLagerPlatzKey,
                };
                return;
            }

            // The page's view model gets the same model, so the location chosen there is written
            // to it.
            var viewModel = this.ViewModelFactory.CreateViewModel<SelectLagerPlatzViewModel>(this.CurrentWareneingang);
            this.NavigateTo("Wareneingang.SelectLagerPlatz", viewModel);
        }

        private void CurrentWareneingang_OnEinlagerungIsRefreshingChanged(bool isRefreshing)
        {
            // Ties the progress dialog to the request's refreshing state.
            if (isRefreshing)
            {
                this.ProgressService.Show(ProgressDialogId);
            }
            else
            {
                this.ProgressService.Dismiss(ProgressDialogId);
            }
        }

        private void CurrentWareneingang_OnUeberlieferung(decimal neueMenge, decimal offen, decimal bestellt, Action callback)
        {
            // When Bestellung is null the comparison is null != 0, which is true, so the case
            // without an order counts as Streckenlager.
            var isStreckenlager = this.CurrentWareneingang.Bestellung?.LieferantenKey != 0;

            // A supplier key of 0 always rejects the overdelivery, and the callback is not called.
            if (!isStreckenlager)
            {
                this.TextBroadcastService.Broadcast(TextBroadcastType.ErrorMessage, this.LocalizationProvider.Localize("UeberlieferungStreckenlagerNotAllowed"));
                return;
            }
            // Options is read without null checks; the three branches below are allowed without
            // asking, not allowed, and allowed with asking.
            var options = this.AuthorizationDomain.UserState.Options;

            // Allowed without asking: the user is told and the callback runs at once.
            if (options.IstUeberlieferungAllowed && !options.IstUeberlieferungNachfragen)
            {
                this.TextBroadcastService.Broadcast(TextBroadcastType.SuccessMessage, this.LocalizationProvider.Localize("UeberlieferungAllowedOhneNachfragen"));
                callback();
                return;
            }

            // Reached when overdelivery is either not allowed or must be asked about; here it is
            // not allowed, so only an error is shown.
            if (!options.IstUeberlieferungAllowed)
            {
                this.TextBroadcastService.Broadcast(TextBroadcastType.ErrorMessage, this.LocalizationProvider.Localize("UeberlieferungNotAllowed"));
                return;
            }

            // For example, bestellt 10, offen 4 and neueMenge 7 give bestellteMenge 6 and
            // ereignisMenge 3, which is the amount above the open quantity.
            var bestellteMenge = bestellt - offen;
            var ereignisMenge = neueMenge - offen;

            // The callback is the accept action, so the quantity change goes ahead only on accept,
            // and cancel drops it.
            this.AlertService.DisplayAlert(
                this.LocalizationProvider.Localize("UeberlieferungNachfragen_Alert_Title"),
                this.LocalizationProvider.Localize("UeberlieferungNachfragen_Alert_Message", this.MengeFormatter.FormatMenge(bestellt), this.MengeFormatter.FormatMenge(bestellteMenge), this.MengeFormatter.FormatMenge(ereignisMenge)),
                this.LocalizationProvider.Localize("UeberlieferungNachfragen_Alert_AcceptButton"),
                callback,
                this.LocalizationProvider.Localize("UeberlieferungNachfragen_Alert_CancelButton"));
        }

        /// <summary>
        /// Respond to the event of the wareneingang model communicating an exception.
        /// </summary>
        /// <param name="obj">An instance of exception class.</param>
        private void CurrentWareneingang_OnEinlagerungThrewException(Exception obj)
        {
            this.ExceptionHandler.HandleException(obj);
        }

        private void CurrentWareneingang_OnBestellungOrLieferantAbgeschlossen()
        {
            // The view model is reset before returning, so the earlier page is cleared when it
            // shows again.
            this._selectBestellungOrLieferantViewModel.Reset();
            this.NavigationService.GoBackTo(this._selectBestellungOrLieferantPageId);
        }

        private void NavigateToSelectBestellungOrLieferant()
        {
            // A new view model and page are created on each Start; the page id returned is kept
            // for GoBackTo.
            this._selectBestellungOrLieferantViewModel = this.ViewModelFactory.CreateViewModel<SelectBestellungOrLieferantViewModel>(this.CurrentWareneingang);
            this._selectBestellungOrLieferantViewModel.Reset();

            this._selectBestellungOrLieferantPageId = this.NavigateTo("Wareneingang.SelectBestellungOrLieferant", this._selectBestellungOrLieferantViewModel, true);
        }

        /// <summary>
        /// Respond to the event of the wareneingang indicating that the bestellungOrLieferant was selected.
        /// </summary>
        private void CurrentWareneingang_OnBestellungOrLieferantSelected()
        {
            this.NavigateToSelectArtikel();
        }

        /// <summary>
        /// Respond to the event of the wareneingang indicating that an artikel was selected.
        /// </summary>
        private void CurrentWareneingang_OnArtikelSelected()
        {
            // Selecting an article and selecting a package both lead to the same location step.
            this.NavigateToSelectLagerPlatz();
        }

        private void CurrentWareneingang_OnLieferAvisPaketSelected()
        {
            this.NavigateToSelectLagerPlatz();
        }

        /// <summary>
        /// Navigates to the select artikel page.
        /// </summary>
        private void NavigateToSelectArtikel()
        {
            // If a delivery note is required and none was entered, an error is broadcast and the
            // article page is not opened.
            if (string.IsNullOrEmpty(this.CurrentWareneingang.Lieferschein) && this.AuthorizationDomain.UserState.Options.LieferscheinEingabe == Model.WarenLager.Options.LieferscheinEingabeStatus.LieferscheinAbfragenPflicht)
            {
                this.TextBroadcastService.Broadcast(TextBroadcastType.ErrorMessage, this.LocalizationProvider.Localize("Wareneingang_Lieferschein_Missing"));
            }
            else
            {
                // A new view model is created on each call; the stored page id is where a
                // successful booking returns.
                this.SelectArtikelViewModel = this.ViewModelFactory.CreateViewModel<SelectArtikelViewModel>(this.CurrentWareneingang);
                this.SelectArtikelViewModel.Reset();
                this.SelectArtikelPageId = this.NavigateTo("Wareneingang.SelectArtikel", this.SelectArtikelViewModel);
            }
        }

        /// <summary>
        /// The popup is shown only when purchase-price entry is enabled and the order is not marked
        /// as umlagerung; a null Bestellung also shows it.
        /// </summary>
        private void OnEnterEinkaufswert(Action continueAction)
        {
            if (this.AuthorizationDomain.UserState.Options.IstWeEkEingabe)
            {
                if (this.CurrentWareneingang.Bestellung?.IsUmlagerung != true)
                {
                    var viewModel = this.ViewModelFactory.CreateViewModel<EnterEinkaufspreisViewModel>(this.CurrentWareneingang);
                    this.PopupNavigationService.DisplayPopup("Wareneingang.Einkaufspreis", viewModel);
                    // The continuation is stored instead of run, so the flow stops until
                    // OnEinkaufswertEnterd.
                    this._continueActionAfterPopupClosed = continueAction;
                    return;
                }
            }

            // In every case without the popup the flow continues immediately.
            continueAction?.Invoke();
        }

        /// <summary>
        /// The continuation runs first, then the price goes to the article in process if there is
        /// one, then the popup closes and the continuation is cleared so a repeated call does
        /// nothing.
        /// </summary>
        private void OnEinkaufswertEnterd(decimal ek)
        {
            this._continueActionAfterPopupClosed?.Invoke();
            if (this.CurrentWareneingang.ArtikelInProcess != null)
            {
                this.CurrentWareneingang.ArtikelInProcess.ArtikelInfo.EkNetto = ek;
            }

            this.PopupNavigationService.ClosePopup();
            this._continueActionAfterPopupClosed = null;
        }

        private void OnDisplayHinweise(decimal neueMenge, ArtikelFromBestellung artikel, Action continueAction)
        {
            // With no notes (null or empty list) the flow continues at once; otherwise the alert's
            // close button runs the continuation.
            if (artikel.Hinweise?.Count > 0)
            {
                var hinweisMessageTitle = this.LocalizationProvider.Localize("Wareneingang_Hinweise_Title");
                var hinweisMessageTitleCloseButtonText = this.LocalizationProvider.Localize("Wareneingang_Hinweise_CloseButton_Title");
                var hinweisMessage = artikel.GetHinweisMessage();
                this.AlertService.DisplayAlert(hinweisMessageTitle, hinweisMessage, hinweisMessageTitleCloseButtonText, continueAction);
            }
            else
            {
                continueAction?.Invoke();
            }
        }
    }
}
