/*
 * Lets the user pick a template from a list and creates a pick list from it through a service
 * request, storing the result in the shared pick domain. Handlers on the create request and on the
 * template list are attached when the page appears and detached when it disappears, so they act
 * only while the page is shown. Selecting a template passes its key to CreatePickliste, which sets
 * the template id and refreshes the create request. The request's refreshing flag drives a
 * progress dialog, success writes Result to PickDomain.PickDaten, and an exception is handled and
 * then navigates one page back.
 */
using System;
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Components;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;

namespace CYLATRO.WMS.MobileApp.ViewModel.Kommissionierung
{
    public abstract class CreatePicklisteViewModel : PageViewModel
    {
        /// <summary>
        /// The same id is passed to Show and Dismiss, so the dialog opened when a request starts is
        /// the one that gets closed.
        /// </summary>
        private const string ProgressDialogId = nameof(CreatePicklisteViewModel);

        private readonly ICreatePicklisteServiceRequest _createPicklisteServiceRequest;

        protected CreatePicklisteViewModel(
            IPageViewModelParams parameters,
            IPickDomain pickDomain,
            IGetPicklistenVorlagenServiceRequest getPicklistenVorlagenServiceRequest,
            ICreatePicklisteServiceRequest createPicklisteServiceRequest)
            : base(parameters)
        {
            PickDomain = pickDomain ?? throw new ArgumentNullException(nameof(pickDomain));

            _createPicklisteServiceRequest = createPicklisteServiceRequest ?? throw new ArgumentNullException(nameof(createPicklisteServiceRequest));

            // The template list is built as a sub view model around the template request, but it
            // is exposed through the less specific list base type.
            VorlagenViewModel = CreateSubViewModel<ServiceListRequestListViewModel<PicklistenVorlage, PicklistenVorlageViewModel, IGetPicklistenVorlagenServiceRequest>>(getPicklistenVorlagenServiceRequest);
        }

        public IPickDomain PickDomain { get; }

        public ServiceRequestItemViewModelListViewModel<PicklistenVorlage, PicklistenVorlageViewModel>
            VorlagenViewModel
        { get; }

        public string Instruction { get; protected set; }

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            // Each subscription made here is removed in OnDisappearing, which keeps handlers from
            // running while the page is not shown.
            _createPicklisteServiceRequest.OnIsRefreshingChanged += CreatePickliste_OnIsRefreshingChanged;
            _createPicklisteServiceRequest.OnThrewException += CreatePickliste_OnThrewException;
            _createPicklisteServiceRequest.OnSucceeded += CreatePickliste_OnSucceeded;

            VorlagenViewModel.OnSelectedItemChanged += Vorlagen_OnSelectedItemChanged;

            // Loads the templates each time the page appears.
            VorlagenViewModel.Refresh();
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);

            // Stops any pending create request before its handlers are detached.
            _createPicklisteServiceRequest.Cancel();

            _createPicklisteServiceRequest.OnIsRefreshingChanged -= CreatePickliste_OnIsRefreshingChanged;
            _createPicklisteServiceRequest.OnThrewException -= CreatePickliste_OnThrewException;
            _createPicklisteServiceRequest.OnSucceeded -= CreatePickliste_OnSucceeded;

            VorlagenViewModel.Cancel();

            VorlagenViewModel.OnSelectedItemChanged -= Vorlagen_OnSelectedItemChanged;
        }

        protected virtual void CreatePickliste(int picklistenVorlageId)
        {
            // The id must be set before Refresh, because the request carries it as a property and
            // not as an argument.
            _createPicklisteServiceRequest.PicklistenVorlageId = picklistenVorlageId;
            _createPicklisteServiceRequest.Refresh();
        }

        private void CreatePickliste_OnSucceeded()
        {
            // Overwrites whatever pick data the shared domain held before.
            PickDomain.PickDaten = _createPicklisteServiceRequest.Result;
        }

        private void CreatePickliste_OnThrewException(Exception obj)
        {
            ExceptionHandler.HandleException(obj);

            // After the error is reported, the page returns one step back in navigation.
            NavigationService.GoBack(1, false);
        }

        private void Vorlagen_OnSelectedItemChanged(PicklistenVorlageViewModel selectedItem)
        {
            // Null arrives when the selection is cleared, including the clearing done at the end
            // of this method, which re-enters here and returns.
            if (selectedItem == null)
            {
                return;
            }

            CreatePickliste(selectedItem.DefinedModel.Key);

            // Clearing the selection lets the same template be picked again and fire this handler
            // again.
            VorlagenViewModel.SelectedItem = null;
        }

        private void CreatePickliste_OnIsRefreshingChanged(bool isRefreshing)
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
    }
}
