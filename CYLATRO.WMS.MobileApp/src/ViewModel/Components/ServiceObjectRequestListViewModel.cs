/*
 * Builds a list from a single object result rather than from paged items. Whenever the request
 * reports that its Result property changed, the subclass's CreateItems turns that object into view
 * models, which replace the list. Appending is switched off here: the command is disabled, Append
 * does nothing, and IsAppending is always false.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Components;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Generic;
using BaseViewModel = CYLATRO.MobileApp.Shared.Core.ViewModel.Base.BaseViewModel;
using IBaseViewModelParams = CYLATRO.WMS.MobileApp.ViewModel.Base.IBaseViewModelParams;

namespace CYLATRO.WMS.MobileApp.ViewModel.Components
{
    public abstract class ServiceObjectRequestListViewModel<TModelType, TItemViewModelType>
        : ServiceRequestItemListViewModel<TItemViewModelType>
        where TItemViewModelType : BaseViewModel
    {
        /// <summary>
        /// Called with the request's current Result each time it changes. The list returned becomes
        /// the full item list.
        /// </summary>
        protected abstract List<TItemViewModelType> CreateItems(TModelType objectResult);

        private readonly IServiceObjectRequest<TModelType> _serviceObjectRequest;

        protected ServiceObjectRequestListViewModel(IBaseViewModelParams parameters,
                                                    IServiceObjectRequest<TModelType> serviceRequest) :
            base(parameters, serviceRequest)
        {
            _serviceObjectRequest = serviceRequest ?? throw new ArgumentNullException(nameof(serviceRequest));
        }

        /// <summary>
        /// These three overrides disable appending. Subclasses with an appendable request override
        /// all three together.
        /// </summary>
        protected override bool IsAppendCommandEnabled() => false;
        protected override void Append()
        {
        }

        protected override bool IsAppendingInternal() => false;

        protected override void OnServiceRequestPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnServiceRequestPropertyChanged(sender, e);

            // The literal must match the request's property name exactly. Any other property
            // change only reaches the base handler.
            if (e.PropertyName.Equals("Result"))
            {
                UpdateItems();
            }
        }

        private void UpdateItems()
        {
            var items = CreateItems(_serviceObjectRequest.Result);
            // Passing false means the new items replace the list instead of being added to it.
            SetItems(items, false);
        }
    }
}
