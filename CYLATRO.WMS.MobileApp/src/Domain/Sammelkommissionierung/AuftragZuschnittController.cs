/*
 * Owns an AuftragZuschnittDomain for a process controller and turns its events into navigation,
 * popups and progress display. CreateDomainModel builds the domain, and RegisterEvents then
 * subscribes to it and to three of its service requests. UnRegisterEvents removes exactly the same
 * handlers, and DestroyDomainModel disposes the domain. All three requests share one progress
 * dialog id, so the dialog reflects their combined refreshing state. Derived controllers decide
 * what happens when the whole cutting flow finishes.
 */
using System.Collections.Generic;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;

namespace CYLATRO.WMS.MobileApp.Domain.Sammelkommissionierung
{
    /// <summary>
    /// Subclasses must implement OnAuftragZuschnittFinished, which is wired to the domain's
    /// AllFinished event.
    /// </summary>
    public abstract class AuftragZuschnittController : ProcessController
    {
        protected AuftragZuschnittController(IProcessControllerParams parameters)
            : base(parameters)
        {
        }

        #region Public Properties

        /// <summary>
        /// The setter is private, so only CreateDomainModel and DestroyDomainModel change this
        /// property. It is null before creation and again after destruction.
        /// </summary>
        public AuftragZuschnittDomain CurrentAuftragZuschnitt { get; private set; }

        #endregion

        #region Protected Methods

        protected override void CreateDomainModel()
        {
            this.CurrentAuftragZuschnitt = this.DomainModelFactory.CreateDomainModel<AuftragZuschnittDomain>();
        }

        /// <summary>
        /// The null-conditional Dispose tolerates a domain that was never created. Clearing the
        /// reference afterwards stops later code from using a disposed instance.
        /// </summary>
        protected override void DestroyDomainModel()
        {
            this.CurrentAuftragZuschnitt?.Dispose();
            this.CurrentAuftragZuschnitt = null;
        }

        /// <summary>
        /// Dereferences CurrentAuftragZuschnitt without a null check, so this must run after
        /// CreateDomainModel, or it throws a NullReferenceException.
        /// </summary>
        protected override void RegisterEvents()
        {
            this.CurrentAuftragZuschnitt.EditSubsetRequested += this.CurrentAuftragZuschnitt_OnEditSubsetRequested;
            this.CurrentAuftragZuschnitt.EditSubsetFinished += this.CurrentAuftragZuschnitt_EditSubsetFinished;
            this.CurrentAuftragZuschnitt.AuftragZuschneidenRequested += this.CurrentAuftragZuschnitt_OnAuftragZuschneidenRequested;
            this.CurrentAuftragZuschnitt.AuftragZuschneidenFinished += this.CurrentAuftragZuschnitt_AuftragZuschneidenFinished;
            this.CurrentAuftragZuschnitt.AllFinished += this.OnAuftragZuschnittFinished;

            // All three requests share the same two handlers. Progress and error handling are
            // therefore identical no matter which request is running.
            this.CurrentAuftragZuschnitt.AuftragSubsetsServiceRequest.OnIsRefreshingChanged += this.CurrentAuftragServiceRequest_OnIsRefreshingChanged;
            this.CurrentAuftragZuschnitt.AuftragSubsetsServiceRequest.OnThrewException += this.CurrentAuftragServiceRequest_OnThrewException;

            this.CurrentAuftragZuschnitt.BestandServiceRequest.OnIsRefreshingChanged += this.CurrentAuftragServiceRequest_OnIsRefreshingChanged;
            this.CurrentAuftragZuschnitt.BestandServiceRequest.OnThrewException += this.CurrentAuftragServiceRequest_OnThrewException;

            this.CurrentAuftragZuschnitt.TeilmengeFromAuftragServiceRequest.OnIsRefreshingChanged += this.CurrentAuftragServiceRequest_OnIsRefreshingChanged;
            this.CurrentAuftragZuschnitt.TeilmengeFromAuftragServiceRequest.OnThrewException += this.CurrentAuftragServiceRequest_OnThrewException;
        }

        /// <summary>
        /// Must mirror RegisterEvents handler for handler. A missed unsubscription would keep the
        /// old domain's requests pointing at this controller.
        /// </summary>
        protected override void UnRegisterEvents()
        {
            this.CurrentAuftragZuschnitt.EditSubsetRequested -= this.CurrentAuftragZuschnitt_OnEditSubsetRequested;
            this.CurrentAuftragZuschnitt.EditSubsetFinished -= this.CurrentAuftragZuschnitt_EditSubsetFinished;
            this.CurrentAuftragZuschnitt.AuftragZuschneidenRequested -= this.CurrentAuftragZuschnitt_OnAuftragZuschneidenRequested;
            this.CurrentAuftragZuschnitt.AuftragZuschneidenFinished -= this.CurrentAuftragZuschnitt_AuftragZuschneidenFinished;
            this.CurrentAuftragZuschnitt.AllFinished -= this.OnAuftragZuschnittFinished;

            this.CurrentAuftragZuschnitt.AuftragSubsetsServiceRequest.OnIsRefreshingChanged -= this.CurrentAuftragServiceRequest_OnIsRefreshingChanged;
            this.CurrentAuftragZuschnitt.AuftragSubsetsServiceRequest.OnThrewException -= this.CurrentAuftragServiceRequest_OnThrewException;

            this.CurrentAuftragZuschnitt.BestandServiceRequest.OnIsRefreshingChanged -= this.CurrentAuftragServiceRequest_OnIsRefreshingChanged;
            this.CurrentAuftragZuschnitt.BestandServiceRequest.OnThrewException -= this.CurrentAuftragServiceRequest_OnThrewException;

            this.CurrentAuftragZuschnitt.TeilmengeFromAuftragServiceRequest.OnIsRefreshingChanged -= this.CurrentAuftragServiceRequest_OnIsRefreshingChanged;
            this.CurrentAuftragZuschnitt.TeilmengeFromAuftragServiceRequest.OnThrewException -= this.CurrentAuftragServiceRequest_OnThrewException;
        }

        /// <summary>
        /// Receives the piece count, the collected subset inputs and whether a shortfall was
        /// reported, and decides the follow-up step.
        /// </summary>
        protected abstract void OnAuftragZuschnittFinished(decimal stueckzahl, List<SubsetPickInput> subsetAuftragResults, bool fehlmenge);

        #endregion

        #region Event Handling

        /// <summary>
        /// One id is shared by the three requests, so Show and Dismiss act on a single dialog.
        /// </summary>
        private const string LoadAuftragInfoDialogId = "AuftragZuschnittController.AuftragZuschnitt";

        private void CurrentAuftragServiceRequest_OnThrewException(System.Exception obj)
        {
            this.ExceptionHandler.HandleException(obj);
        }

        /// <summary>
        /// The incoming flag is ignored and all three requests are checked instead. For example, if
        /// BestandServiceRequest finishes while TeilmengeFromAuftragServiceRequest is still
        /// refreshing, Show is called again rather than Dismiss, so the dialog stays open until the
        /// last request ends.
        /// </summary>
        private void CurrentAuftragServiceRequest_OnIsRefreshingChanged(bool obj)
        {
            if (this.CurrentAuftragZuschnitt.AuftragSubsetsServiceRequest.IsRefreshing || this.CurrentAuftragZuschnitt.BestandServiceRequest.IsRefreshing || this.CurrentAuftragZuschnitt.TeilmengeFromAuftragServiceRequest.IsRefreshing)
            {
                this.ProgressService.Show(LoadAuftragInfoDialogId);
            }
            else
            {
                this.ProgressService.Dismiss(LoadAuftragInfoDialogId);
            }
        }

        /// <summary>
        /// The view model is bound to the current domain, and its SelectedSubsetValues are set
        /// before the popup is displayed. The popup therefore opens with the values the domain
        /// passed.
        /// </summary>
        private void CurrentAuftragZuschnitt_OnEditSubsetRequested(List<ArtikelSubsetValue> subsetValues)
        {
            var viewModel = this.ViewModelFactory.CreateViewModel<TeilmengenEingabeViewModel>(this.CurrentAuftragZuschnitt);
            viewModel.DefinitionViewModel.SelectedSubsetValues = subsetValues;
            this.PopupNavigationService.DisplayPopup("TeilmengenEingabe", viewModel);
        }

        /// <summary>
        /// Pairs with OnEditSubsetRequested and closes the popup that handler opened.
        /// </summary>
        private void CurrentAuftragZuschnitt_EditSubsetFinished()
        {
            this.PopupNavigationService.ClosePopup();
        }

        /// <summary>
        /// Pushes a full page rather than a popup, which is why the finish handler below uses
        /// GoBack instead of ClosePopup.
        /// </summary>
        private void CurrentAuftragZuschnitt_OnAuftragZuschneidenRequested()
        {
            this.NavigateTo(
                "Kommissionierung.TeilmengenAuftragZuschnitt",
                this.ViewModelFactory.CreateViewModel<TeilmengenAuftragZuschnittViewModel>(this.CurrentAuftragZuschnitt)
            );
        }

        private void CurrentAuftragZuschnitt_AuftragZuschneidenFinished()
        {
            this.NavigationService.GoBack();
        }

        #endregion
    }
}
