/*
 * Extends the cutting controller with a picking domain of type TDomainType and layers its setup
 * over the base. Creation, destruction and event registration each handle this class's domain
 * first and then call the base. The picking domain's ResetAuftragZuschnitt event therefore resets
 * the base's cutting domain. Service errors from picking are sorted by their
 * ForbiddenContentException index into reload, shortfall or return-to-start paths. Location
 * announcements, the "already in progress" dialog and the finish handling of a pick list are built
 * from the domain's PickDaten and current pick position. Navigation targets are left to
 * subclasses.
 */
using System;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using CYLATRO.WMS.MobileApp.ViewModel.Kommissionierung;
using CYLATRO.WMS.MobileApp.Utils;

namespace CYLATRO.WMS.MobileApp.Domain.Sammelkommissionierung
{
    public abstract class KommissionierungController<TDomainType> : AuftragZuschnittController
        where TDomainType : Kommissionierung
    {
        protected KommissionierungController(IProcessControllerParams parameters)
            : base(parameters)
        {
        }

        #region Public Properties

        public TDomainType CurrentKommissionierungDomain { get; private set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Resets the pick list settings before base.Terminate runs. The null-conditional covers a
        /// controller that terminates without a domain.
        /// </summary>
        public override void Terminate()
        {
            CurrentKommissionierungDomain?.ResetPicklistenSettings();

            base.Terminate();
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// The sort order is copied from SettingsData when the domain is created, so later settings
        /// changes do not affect a running domain. The base domain is created afterwards.
        /// </summary>
        protected override void CreateDomainModel()
        {
            CurrentKommissionierungDomain = DomainModelFactory.CreateDomainModel<TDomainType>();
            CurrentKommissionierungDomain.SortOptions = new PicklistenSortOptions
            {
                PicklisteSortierung = SettingsData.PicklistenSortierung
            };

            base.CreateDomainModel();
        }

        /// <summary>
        /// Disposes this controller's domain first and then lets the base dispose the cutting
        /// domain.
        /// </summary>
        protected override void DestroyDomainModel()
        {
            CurrentKommissionierungDomain?.Dispose();
            CurrentKommissionierungDomain = null;

            base.DestroyDomainModel();
        }

        /// <summary>
        /// Subscribes this class's handlers before the base's. Like the base, this requires both
        /// domains to exist already.
        /// </summary>
        protected override void RegisterEvents()
        {
            CurrentKommissionierungDomain.AndererLagerplatzRequested += CurrentKommissionierung_OnAndererLagerplatzRequested;

            CurrentKommissionierungDomain.PickArtikelServiceRequest.OnThrewException += PickArtikelServiceRequest_OnThrewException;
            CurrentKommissionierungDomain.PickArtikelServiceRequest.OnIsRefreshingChanged += PickArtikelServiceRequest_OnIsRefreshingChanged;

            CurrentKommissionierungDomain.LagerplatzTauschenServiceRequest.OnIsRefreshingChanged += LagerplatzTauschenServiceRequest_OnIsRefreshingChanged;
            CurrentKommissionierungDomain.LagerplatzTauschenServiceRequest.OnThrewException += LagerplatzTauschenServiceRequest_OnThrewException;

            // Links the two domains: a reset requested by the picking domain clears the cutting
            // domain.
            CurrentKommissionierungDomain.ResetAuftragZuschnitt += ResetAuftragZuschnitt;

            base.RegisterEvents();
        }

        protected override void UnRegisterEvents()
        {
            CurrentKommissionierungDomain.AndererLagerplatzRequested -= CurrentKommissionierung_OnAndererLagerplatzRequested;

            CurrentKommissionierungDomain.PickArtikelServiceRequest.OnThrewException -= PickArtikelServiceRequest_OnThrewException;
            CurrentKommissionierungDomain.PickArtikelServiceRequest.OnIsRefreshingChanged -= PickArtikelServiceRequest_OnIsRefreshingChanged;

            CurrentKommissionierungDomain.LagerplatzTauschenServiceRequest.OnIsRefreshingChanged -= LagerplatzTauschenServiceRequest_OnIsRefreshingChanged;
            CurrentKommissionierungDomain.LagerplatzTauschenServiceRequest.OnThrewException -= LagerplatzTauschenServiceRequest_OnThrewException;

            CurrentKommissionierungDomain.ResetAuftragZuschnitt -= ResetAuftragZuschnitt;

            base.UnRegisterEvents();
        }

        protected abstract void NavigateToPickArtikel();
        protected abstract void NavigateBackToStart();
        protected abstract void ShowPicklisteFinishedMessage();

        /// <summary>
        /// Known indices trigger a side effect first. ArtikelPicked reloads the list, and a missing
        /// subset input or an index starting with neu_reservieren_ triggers shortfall handling.
        /// Both of these still fall through to HandleException. Only LastPickposDeleted speaks the
        /// message, returns to start and skips the handler.
        /// </summary>
        protected virtual void PickArtikelServiceRequest_OnThrewException(System.Exception exception)
        {
            if (exception is ForbiddenContentException forbiddenContentException)
            {
                // Exceptions of any other type, or with any other index, go straight to
                // HandleException.
                if (forbiddenContentException.Index == "ArtikelPicked")
                {
                    CurrentKommissionierungDomain.ReloadPickliste();
                }
                else if (forbiddenContentException.Index == "FehlendeSubsetEingabeOhneFehlmengenHandling" ||
                    forbiddenContentException.Index?.StartsWith("neu_reservieren_") == true)
                {
                    CurrentKommissionierungDomain.Fehlmenge(null, CurrentKommissionierungDomain.PickArtikelServiceRequest);
                }
                else if (forbiddenContentException.Index == "LastPickposDeleted")
                {
                    TextBroadcastService.Broadcast(TextBroadcastType.Speech, exception.Message);
                    NavigateBackToStart();
                    return;
                }
            }

            ExceptionHandler.HandleException(exception);
        }

        protected string GetLagerPlatzMessage()
        {
            // With no current pick position, the name is null and menge falls back to 0 through
            // the null-coalescing default.
            var lagerPlatzName = CurrentKommissionierungDomain?.CurrendPickPos?.WarenLagerPlatzName;
            var menge = CurrentKommissionierungDomain?.CurrendPickPos?.PickAnzahl ?? 0;
            var lagerPlatzMessage = TextToSpeechFormatter.FormatLagerplatz(lagerPlatzName);
            // A null from the formatter means nothing is announced, and BroadcastLagerPlatz then
            // skips the broadcast.
            if (lagerPlatzMessage == null)
            {
                return null;
            }

            // The setting chooses between the localized sentence wrapping the location and the
            // bare formatted location.
            var message = SettingsData.BroadcastLagerPlatzInKommissionierung
                ? LocalizationProvider.Localize("Kommissionierung_LagerPlatz_Message", lagerPlatzMessage)
                : lagerPlatzMessage;

            // Only quantities that MengenUtils marks as needing confirmation are appended. The
            // result is "location, quantity", joined with a comma and a space.
            if (MengenUtils.IsMengeBestaetigungspflichtig(menge))
            {
                var mengeMessage = LocalizationProvider.Localize("Kommissionierung_Quantity_Message", MengeFormatter.FormatMenge(menge));
                message = string.Join(", ", message, mengeMessage);
            }

            return message;
        }

        protected void BroadcastLagerPlatz()
        {
            var message = GetLagerPlatzMessage();
            if (message == null)
            {
                return;
            }
            TextBroadcastService.Broadcast(TextBroadcastType.Speech, null, message);
        }

        /// <summary>
        /// Returns true only when another user holds the list: both user keys are positive, they
        /// differ, and parallel picking is not active. Returning true means a dialog was shown, and
        /// the caller should not continue.
        /// </summary>
        protected bool ShowIsProcessedDialog(PickDaten pickDaten, bool isAutostoreActive = false)
        {
            if (pickDaten.ActiveUserKey > 0 &&
                AuthorizationDomain.UserState?.UserKey > 0 &&
                pickDaten.ActiveUserKey != AuthorizationDomain.UserState?.UserKey &&
                (!CurrentKommissionierungDomain.ParallelPickAktive))
            {
                // The parallel-pick option is offered only if the server supports the feature and
                // Autostore is not active. Otherwise a plain alert offers only to take over the
                // list or cancel.
                if (UserState.CanServerSupportFeature(Model.FeatureFlags.ParallelPicken) && !isAutostoreActive)
                {
                    ActionSheetService.DisplayActionSheet(
                        LocalizationProvider.Localize("Kommissionierung_PicklisteBearbeitet_Title", pickDaten.ActiveUserName),
                        new ActionSheetButton(LocalizationProvider.Localize("Kommissionierung_PicklisteBearbeitet_Cancel")),
                        null,
                        new ActionSheetButton(LocalizationProvider.Localize("Kommissionierung_PicklisteBearbeitet_TakePickliste"), SetNutzerInBearbeitung),
                        new ActionSheetButton(LocalizationProvider.Localize("Kommissionierung_PicklisteBearbeitet_PickParallel"), ParallelPickRequested));
                }
                else
                {
                    AlertService.DisplayAlert(
                        LocalizationProvider.Localize("Kommissionierung_PicklisteBearbeitet_Title", pickDaten.ActiveUserName),
                        LocalizationProvider.Localize("Kommissionierung_PicklisteBearbeitet_Message"),
                        LocalizationProvider.Localize("Kommissionierung_PicklisteBearbeitet_TakePickliste"),
                        SetNutzerInBearbeitung,
                        LocalizationProvider.Localize("Kommissionierung_PicklisteBearbeitet_Cancel"));
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// A partial finish applies only when picking started at a specific location
        /// (StartWarenLagerPlatzKey &gt; 0) and the list is not complete. For example,
        /// PicklistenMenge 10 with PicklistenPickedMenge 7 reports a remainder of 3. Accepting
        /// picks the remaining positions, and cancelling returns to start.
        /// </summary>
        protected void PicklisteFinished()
        {
            var pickliste = CurrentKommissionierungDomain.PickDaten;
            if (CurrentKommissionierungDomain.SortOptions.StartWarenLagerPlatzKey > 0 && pickliste.PicklistenPickedMenge < pickliste.PicklistenMenge)
            {
                var restmenge = MengeFormatter.FormatMenge(pickliste.PicklistenMenge - pickliste.PicklistenPickedMenge);
                AlertService.DisplayAlert(
                    LocalizationProvider.Localize("Sammelkommissionierung_PicklistePartialFinished_Title"),
                    LocalizationProvider.Localize("Sammelkommissionierung_PicklistePartialFinished_Message", pickliste.PicklisteNr, restmenge),
                    LocalizationProvider.Localize("Sammelkommissionierung_PicklistePartialFinished_Accept"),
                    PickRemainedPositions,
                    LocalizationProvider.Localize("Sammelkommissionierung_PicklistePartialFinished_Cancel"),
                    NavigateBackToStart);
            }
            else
            {
                ShowPicklisteFinishedMessage();
                NavigateBackToStart();
            }
        }
        #endregion

        #region Event Handling

        private const string PickProgressDialogId = "KommissionierungController.Pick";

        protected void CurrentKommissionierung_OnAndererLagerplatzRequested()
        {
            this.PopupNavigationService.DisplayPopup("Kommissionierung.AndererLagerplatz", this.ViewModelFactory.CreateViewModel<AndererLagerplatzViewModel>(this.CurrentKommissionierungDomain));
        }

        /// <summary>
        /// The hint naming the next location appears only for a WMS store when a next location
        /// exists. Otherwise a plain progress dialog is shown under the same id.
        /// </summary>
        private void PickArtikelServiceRequest_OnIsRefreshingChanged(bool isRefreshing)
        {
            if (isRefreshing)
            {
                var lagerPlatzName = CurrentKommissionierungDomain.GetNextLagerPlatzName();
                if (lagerPlatzName == null || !IsWmsLager)
                {
                    ProgressService.Show(PickProgressDialogId);
                    return;
                }

                var hint = LocalizationProvider.Localize("Kommissionierung_NextLagerPlatz_Hint", lagerPlatzName);
                ProgressService.Show(PickProgressDialogId, hint);
            }
            else
            {
                ProgressService.Dismiss(PickProgressDialogId);
            }
        }

        private const string LagerplatzTauschenProgressDialogId = "KommissionierungController.LagerplatzTauschen";

        private void LagerplatzTauschenServiceRequest_OnIsRefreshingChanged(bool isRefreshing)
        {
            // Update toggles the dialog directly from the flag, because only this one request uses
            // this id.
            ProgressService.Update(isRefreshing, LagerplatzTauschenProgressDialogId);
        }

        private void LagerplatzTauschenServiceRequest_OnThrewException(Exception exception)
        {
            ExceptionHandler.HandleException(exception);
        }

        /// <summary>
        /// Does nothing if PickDaten is missing. Otherwise it sets the list id and the
        /// InBearbeitung status on the request, starts Refresh and then navigates to picking.
        /// </summary>
        private void SetNutzerInBearbeitung()
        {
            var pickDaten = CurrentKommissionierungDomain.PickDaten;
            if (pickDaten == null)
            {
                return;
            }

            CurrentKommissionierungDomain.ResetPicklisteStatusServiceRequest.PicklisteId = pickDaten.PicklisteKey;
            CurrentKommissionierungDomain.ResetPicklisteStatusServiceRequest.PicklisteStatus = PicklistenStatus.InBearbeitung;
            CurrentKommissionierungDomain.ResetPicklisteStatusServiceRequest.Refresh();

            NavigateToPickArtikel();
        }

        private void ParallelPickRequested()
        {
            this.PopupNavigationService.DisplayPopup("Kommissionierung.ParallelPick", this.ViewModelFactory.CreateViewModel<ParallelPickViewModel>(this.CurrentKommissionierungDomain));
        }

        /// <summary>
        /// Clearing the start location to 0 also means PicklisteFinished will not take the
        /// partial-finish branch again for this list.
        /// </summary>
        private void PickRemainedPositions()
        {
            CurrentKommissionierungDomain.SortOptions.StartWarenLagerPlatzKey = 0;
            CurrentKommissionierungDomain.ReloadPickliste();
        }

        private void ResetAuftragZuschnitt()
        {
            CurrentAuftragZuschnitt.Reset();
        }
        #endregion
    }
}
