/*
 * Base for list screens backed by one service request, exposing the request's state as bindable
 * properties and commands. The status properties have no backing fields: each is computed on read
 * through a virtual or abstract Internal method. The request's OnIsRefreshingChanged and
 * PropertyChanged events are turned into PropertyChanged notifications for these properties on the
 * main thread. Refresh and cancel calls pass straight to the request, while appending, item access
 * and filtering are left to subclasses. Dispose removes both request handlers before the base
 * disposal.
 */
using System;
using System.Collections;
using System.ComponentModel;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;

namespace CYLATRO.MobileApp.Shared.Core.ViewModel.Components
{
    public abstract class ServiceRequestListViewModel : BaseViewModel
    {
        private string _title;

        public RelayCommand RefreshCommand { get; }
        public RelayCommand AppendCommand { get; }
        public IServiceRequest ServiceRequest { get; }
        
        public string Title
        {
            get => _title;
            set => Set(ref _title, value);
        }
        /// <summary>
        /// Computed on every read, so these raise no notification themselves; the request event
        /// handlers below announce their changes.
        /// </summary>
        public bool IsLoading => IsLoadingInternal();
        public bool IsRefreshing => IsRefreshingInternal();
        public bool IsAppending => IsAppendingInternal();
        public bool IsResultEmpty => IsResultEmptyInternal();
        public bool IsErroneous => IsErroneousInternal();
        public string ErrorText => GetErrorTextInternal();
        /// <summary>
        /// True while the request status is Blank. RefreshCommand is disabled in that state, while
        /// Refresh and RefreshIfBlank can still be called directly.
        /// </summary>
        public bool IsBlank => ServiceRequest.RequestStatus == ServiceRequestStatus.Blank;

        public abstract IList GetItems();
        public abstract IList GetFilteredItems();
        protected abstract bool IsAppendCommandEnabled();
        protected abstract void Append();
        protected abstract bool IsAppendingInternal();

        protected ServiceRequestListViewModel(IBaseViewModelParams parameters, IServiceRequest serviceRequest) : base(parameters)
        {
            ServiceRequest = serviceRequest ?? throw new ArgumentNullException(nameof(serviceRequest));
            ServiceRequest.OnIsRefreshingChanged += ServiceRequest_OnIsRefreshingChanged;
            ServiceRequest.PropertyChanged += OnServiceRequestPropertyChanged;
            // The method groups bind virtual and abstract members, so subclass overrides of Append
            // and IsAppendCommandEnabled decide what happens when the commands run.
            RefreshCommand = CreateCommand(Refresh, IsRefreshCommandEnabled, nameof(RefreshCommand));
            AppendCommand = CreateCommand(Append, IsAppendCommandEnabled, nameof(AppendCommand));
        }

        public void Refresh()
        {
            ServiceRequest.Refresh();
        }
        
        public void Cancel()
        {
            ServiceRequest.Cancel();
        }

        public void CancelIfRefreshing()
        {
            ServiceRequest.CancelIfRefreshing();
        }

        public void RefreshIfBlank()
        {
            ServiceRequest.RefreshIfBlank();
        }

        /// <summary>
        /// Clears the remembered focus first, then resets the request.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            ServiceRequest.Reset();
        }

        protected override void Dispose(bool disposing)
        {
            if (ServiceRequest != null)
            {
                ServiceRequest.OnIsRefreshingChanged -= ServiceRequest_OnIsRefreshingChanged;
                ServiceRequest.PropertyChanged -= OnServiceRequestPropertyChanged;
            }

            base.Dispose(disposing);
        }

        protected bool IsRefreshCommandEnabled()
        {
            // The command is disabled while a refresh runs or while the status is Blank, and
            // ServiceRequest_OnIsRefreshingChanged asks it to re-evaluate.
            return !IsRefreshing && ServiceRequest.RequestStatus != ServiceRequestStatus.Blank;
        }

        protected virtual bool IsResultEmptyInternal()
        {
            // A NotFoundException counts as an empty result, not an error: it makes IsResultEmpty
            // true and IsErroneous false. Any other exception gives the opposite, and with no
            // exception both are false.
            return ServiceRequest.Exception is NotFoundException;
        }

        protected virtual bool IsErroneousInternal()
        {
            return ServiceRequest.Exception != null && !IsResultEmpty;
        }

        protected virtual string GetErrorTextInternal()
        {
            return ServiceRequest.Exception?.Message;
        }

        /// <summary>
        /// Loading and refreshing both report the request's IsRefreshing here, so overriding one of
        /// them changes only that property.
        /// </summary>
        protected virtual bool IsLoadingInternal()
        {
            return ServiceRequest.IsRefreshing;
        }

        protected virtual bool IsRefreshingInternal()
        {
            return ServiceRequest.IsRefreshing;
        }

        private void ServiceRequest_OnIsRefreshingChanged(bool obj)
        {
            MainThreadDispatcher.Invoke(() =>
            {
                OnPropertyChanged("IsLoading");
                OnPropertyChanged("IsRefreshing");
                // Whether refresh is available depends on IsRefreshing, so the command is queried
                // again here.
                RefreshCommand.OnCanExecuteChanged();
            });
        }

        protected virtual void OnServiceRequestPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Notification names must match the property names. An IsRefreshing change also
            // announces IsResultEmpty again, and an Exception change announces all three
            // properties that depend on the exception.
            if (e.PropertyName.Equals("IsRefreshing"))
            {
                MainThreadDispatcher.Invoke(() =>
                {
                    OnPropertyChanged("IsLoading");
                    OnPropertyChanged("IsRefreshing");
                    OnPropertyChanged("IsResultEmpty");
                });
            }
            else if (e.PropertyName.Equals("Exception"))
            {
                MainThreadDispatcher.Invoke(() =>
                {
                    OnPropertyChanged("IsResultEmpty");
                    OnPropertyChanged("IsErroneous");
                    OnPropertyChanged("ErrorText");
                });
            }
        }
    }
}
