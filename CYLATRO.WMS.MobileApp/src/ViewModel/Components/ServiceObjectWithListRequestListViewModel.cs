/*
 * Adds appending to the object-result list. The request delivers further objects in portions, each
 * turned into view models by CreateItems and added with SetItems as an appended batch, while a
 * change of Result still rebuilds the list through the base class. The append command's
 * availability and the IsAppending state are forwarded from the request, with notifications
 * dispatched to the main thread. Event handlers are attached in the constructor and detached in
 * Dispose.
 */
using System;
using System.ComponentModel;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Components;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using BaseViewModel = CYLATRO.MobileApp.Shared.Core.ViewModel.Base.BaseViewModel;
using IBaseViewModelParams = CYLATRO.WMS.MobileApp.ViewModel.Base.IBaseViewModelParams;

namespace CYLATRO.WMS.MobileApp.ViewModel.Components
{
    public abstract class ServiceObjectWithListRequestListViewModel<TModelType, TItemViewModelType>
        : ServiceObjectRequestListViewModel<TModelType, TItemViewModelType>
        where TItemViewModelType : BaseViewModel
    {
        private readonly IServiceObjectWithListRequest<TModelType> _serviceObjectRequest;

        protected ServiceObjectWithListRequestListViewModel(IBaseViewModelParams parameters,
                                                            IServiceObjectWithListRequest<TModelType> serviceRequest) :
            base(
                parameters, serviceRequest)
        {
            // The base class stores the same object under the narrower object-request type. This
            // field keeps the extended type, so the append members and events can be used.
            _serviceObjectRequest = serviceRequest ?? throw new ArgumentNullException(nameof(serviceRequest));

            _serviceObjectRequest.OnIsAppendingChanged              += ServiceObjectRequest_OnIsAppendingChanged;
            _serviceObjectRequest.OnDidAppendItemsFromObject += ServiceObjectRequest_OnDidAppendItemsFromObject;
        }

        protected override void Dispose(bool disposing)
        {
            if (_serviceObjectRequest != null)
            {
                _serviceObjectRequest.OnIsAppendingChanged        -= ServiceObjectRequest_OnIsAppendingChanged;
                _serviceObjectRequest.OnDidAppendItemsFromObject -= ServiceObjectRequest_OnDidAppendItemsFromObject;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// These three overrides replace the disabled appending of the base class by delegating
        /// directly to the request.
        /// </summary>
        protected override bool IsAppendCommandEnabled() => _serviceObjectRequest.CanAppendBeExecuted;
        protected override void Append() => _serviceObjectRequest.Append();
        protected override bool IsAppendingInternal() => _serviceObjectRequest.IsAppending;

        protected override void OnServiceRequestPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnServiceRequestPropertyChanged(sender, e);

            // When the request's append availability changes, the command is told to requery
            // CanExecute on the main thread, because the change may be raised from elsewhere.
            if (e.PropertyName.Equals(nameof(IServiceListRequest.CanAppendBeExecuted)))
            {
                MainThreadDispatcher.Invoke(() => AppendCommand.OnCanExecuteChanged());
            }
        }

        private void ServiceObjectRequest_OnDidAppendItemsFromObject(TModelType obj)
        {
            var items = CreateItems(obj);

            // Unlike a Result change, which replaces everything, each appended object only adds
            // its items.
            SetItems(items, true);
        }

        private void ServiceObjectRequest_OnIsAppendingChanged(bool obj)
        {
            // The bool argument is ignored. The notification makes bindings read IsAppending
            // again, which comes from IsAppendingInternal and so from the request.
            MainThreadDispatcher.Invoke(() => OnPropertyChanged("IsAppending"));
        }
    }
}
