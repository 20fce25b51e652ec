/*
 * Ties a list view model to a typed list service request. It keeps the request under its concrete
 * type in ServiceListRequest, so subclasses can reach members such as OnDidAppendChildren that the
 * base does not know.
 */
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Components;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using BaseViewModel = CYLATRO.MobileApp.Shared.Core.ViewModel.Base.BaseViewModel;
using IBaseViewModelParams = CYLATRO.WMS.MobileApp.ViewModel.Base.IBaseViewModelParams;

namespace CYLATRO.WMS.MobileApp.ViewModel.Components
{
    public class ServiceListRequestListViewModel<TItemModelType, TItemViewModelType, TServiceListRequestType>
        : ServiceRequestItemViewModelListViewModel<TItemModelType, TItemViewModelType>
        where TItemViewModelType : BaseViewModel
        where TServiceListRequestType : class, IServiceListRequest<TItemModelType>
    {
        public ServiceListRequestListViewModel(IBaseViewModelParams parameters,
                                               TServiceListRequestType serviceListRequest) :
            base(parameters, serviceListRequest)
        {
            // The base constructor has already received the same object. This check only
            // guarantees that the typed property is never null afterwards.
            ServiceListRequest = serviceListRequest ?? throw new ArgumentNullException(nameof(serviceListRequest));
        }

        /// <summary>
        /// This property is get-only and set once in the constructor. Subclasses rely on it being
        /// available before their own constructor bodies run.
        /// </summary>
        public TServiceListRequestType ServiceListRequest { get; }
    }
}
