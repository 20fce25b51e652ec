/*
 * Popup view model that shows items to pick and runs an injected service request. The request's
 * success and failure handlers are attached in the constructor and stay attached until Dispose.
 * Success closes the popup and broadcasts SuccessText if it is set. Failure closes the popup, then
 * broadcasts ErrorText only for a NotFoundException with ErrorText set, and otherwise passes the
 * exception to ExceptionHandler. Derived classes fill ViewModel through AddViewModel and react to
 * selection in OnSelectedViewModelChanged.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Generic;
using CYLATRO.WMS.MobileApp.ViewModel.Base.Workflows;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base
{
    public abstract class ExecuteSelectedViewModelPage<TViewModel, TServiceReqest> : PageViewModel
        where TViewModel : class
        where TServiceReqest : class, IServiceRequest
    {
        private PreviewModel<TViewModel> _selectedViewModel;

        public abstract void AddViewModel(IEnumerable<TViewModel> models);

        protected ExecuteSelectedViewModelPage(IPageViewModelParams parameters, TServiceReqest executeServiceRequest) : base(parameters)
        {
            ExecuteServiceRequest = executeServiceRequest ?? throw new ArgumentNullException(nameof(executeServiceRequest));

            // Title is read at construction, so the command identifier uses its value at that
            // moment.
            CancelCommand = CreateCommand(Cancel, $"{Title}.SubmitCancelButton");

            ExecuteServiceRequest.OnSucceeded += ExecuteServiceRequest_OnSucceeded;
            ExecuteServiceRequest.OnThrewException += ExecuteServiceRequest_OnThrewException;

            ViewModel = new ObservableCollection<IExecuteViewModel>();
        }

        public string CancelButtonTitle { get; protected set; }
        public RelayCommand CancelCommand { get; }
        public ObservableCollection<IExecuteViewModel> ViewModel { get; }

        public PreviewModel<TViewModel> SelectedViewModel
        {
            get => _selectedViewModel;
            set
            {
                // OnSelectedViewModelChanged runs on every assignment, even when Set finds the
                // value unchanged.
                Set(ref _selectedViewModel, value);
                OnSelectedViewModelChanged(value);
            }
        }

        protected TServiceReqest ExecuteServiceRequest { get; }
        protected string ErrorText { get; set; }
        protected string SuccessText { get; set; }

        protected override void Dispose(bool disposing)
        {
            if (ExecuteServiceRequest != null)
            {
                ExecuteServiceRequest.OnSucceeded -= ExecuteServiceRequest_OnSucceeded;
                ExecuteServiceRequest.OnThrewException -= ExecuteServiceRequest_OnThrewException;
            }

            base.Dispose(disposing);
        }

        protected virtual void OnSelectedViewModelChanged(PreviewModel<TViewModel> selectedModel)
        {
        }

        protected virtual void ExecuteServiceRequest_OnSucceeded()
        {
            PopupNavigationService.ClosePopup();

            if (SuccessText != null)
            {
                TextBroadcastService.Broadcast(TextBroadcastType.Success, SuccessText);
            }
        }

        private void ExecuteServiceRequest_OnThrewException(Exception exception)
        {
            PopupNavigationService.ClosePopup();

            // This is an exact type comparison, so a subclass of NotFoundException goes to
            // ExceptionHandler instead of showing ErrorText.
            if (exception.GetType() == typeof(NotFoundException) && ErrorText != null)
            {
                TextBroadcastService.Broadcast(TextBroadcastType.Error, ErrorText);
            }
            else
            {
                ExceptionHandler.HandleException(exception);
            }
        }

        private void Cancel()
        {
            PopupNavigationService.ClosePopup();
        }
    }
}
