/*
 * Pick list selection page for the box-filling flow, built on the Kommissionierung selection page
 * with its own start request and localized texts. Entering a pick list or order number, or tapping
 * a list row, puts that value into the start request and refreshes it. When the request succeeds,
 * its result becomes BoxenFuellen.BoxenFuellenDaten. Request events are attached in OnAppearing
 * and detached in OnDisappearing, which also cancels any running start. Because of this pairing, a
 * page that is no longer shown gets no callbacks, and handlers are not doubled when the page
 * appears again.
 */
using System;

using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.MobileApp.Domain.BoxenFuellen;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Service.Requests.BoxenFuellen;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.BoxenFuellen
{
    public partial class SelectPicklisteViewModel : WMS.MobileApp.ViewModel.Kommissionierung.SelectPicklisteViewModel
    {
        public SelectPicklisteViewModel(IPageViewModelParams parameters,
                                        IBoxenFuellen boxenFuellen,
                                        IStartBoxenFuellenServiceRequest startBoxenFuellenServiceRequest,
                                        IGetPicklistenStatusBoxenFertigServiceRequest getPicklistenStatusBoxenFertigServiceRequest,
                                        IApplicationInfo applicationInfo) :
            base(parameters, getPicklistenStatusBoxenFertigServiceRequest, applicationInfo)
        {
            BoxenFuellen = boxenFuellen ?? throw new ArgumentNullException(nameof(boxenFuellen));
            // This replaces the base page's start request with the box-filling one, so the
            // overrides below drive this request.
            StartPicklisteServiceRequest = startBoxenFuellenServiceRequest ?? throw new ArgumentNullException(nameof(startBoxenFuellenServiceRequest));

            Title = LocalizationProvider.Localize("BoxenFuellen_SelectPickliste_Title");
            Instruction = LocalizationProvider.Localize("BoxenFuellen_SelectPickliste_Instruction");
            PlaceholderText = LocalizationProvider.Localize("BoxenFuellen_SelectPickliste_Placeholder");
            SubmitButtonText = LocalizationProvider.Localize("BoxenFuellen_SelectPickliste_Submit_Button_Title");
        }

        #region Methods

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            // Every += here has a matching -= in OnDisappearing; without that, each new appearance
            // would add another copy of every handler.
            StartPicklisteServiceRequest.OnIsRefreshingChanged += StartPickliste_OnIsRefreshingChanged;
            StartPicklisteServiceRequest.OnThrewException += StartPickliste_OnThrewException;
            StartPicklisteServiceRequest.OnSucceeded += StartPickliste_OnSucceeded;

            // Each appearance clears the settings and data from any earlier pick list, so an old
            // result cannot carry over into a new start.
            BoxenFuellen.ResetPicklistenSettings();
            BoxenFuellen.BoxenFuellenDaten = null;
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);

            StartPicklisteServiceRequest.OnIsRefreshingChanged -= StartPickliste_OnIsRefreshingChanged;
            StartPicklisteServiceRequest.OnThrewException -= StartPickliste_OnThrewException;
            StartPicklisteServiceRequest.OnSucceeded -= StartPickliste_OnSucceeded;
            // The request is cancelled after the handlers are removed, so a start still running
            // when the page leaves ends without its outcome reaching this page.
            StartPicklisteServiceRequest.Cancel();
        }

        protected override void SubmitSearchText(string text)
        {
            // Typed, scanned and tapped values all end here and are sent as PicklisteOrBestellNr.
            StartPicklisteServiceRequest.PicklisteOrBestellNr = text;
            StartPicklisteServiceRequest.Refresh();
        }

        protected override void Picklisten_OnSelectedItemChanged(WMS.MobileApp.ViewModel.Kommissionierung.PicklisteViewModel picklisteViewModel)
        {
            base.Picklisten_OnSelectedItemChanged(picklisteViewModel);

            // A null selection, such as when a row is deselected, starts nothing.
            if (picklisteViewModel != null)
            {
                SubmitSearchText(picklisteViewModel.Pickliste.PicklisteNr);
            }
        }

        private void StartPickliste_OnSucceeded()
        {
            // The result is stored only on success; a failure goes to the exception handler and
            // leaves BoxenFuellenDaten as it was.
            BoxenFuellen.BoxenFuellenDaten = StartPicklisteServiceRequest.Result;
        }

        private void StartPickliste_OnThrewException(Exception exception)
        {
            ExceptionHandler.HandleException(exception);
        }

        private void StartPickliste_OnIsRefreshingChanged(bool isRefreshing)
        {
            // A progress dialog shows while the request is refreshing, and its cancel action
            // cancels the same start request.
            ProgressService.Update(isRefreshing,
                                   ProgressDialogId,
                                   null,
                                   LocalizationProvider.Localize("Kommissionierung_SelectPickliste_StartPickliste_Cancel"),
                                   () => StartPicklisteServiceRequest.Cancel());
        }

        #endregion
    }
}
