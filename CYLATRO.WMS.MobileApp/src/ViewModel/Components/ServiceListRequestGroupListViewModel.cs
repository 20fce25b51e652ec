/*
 * Base for lists whose entries are groups with child entries, fed by a group list service request.
 * The constructor subscribes to the request's OnDidAppendChildren event and routes it to an
 * abstract handler that each subclass implements. Dispose removes that subscription. Selection is
 * split by type: a group view model goes to the inherited selection, while a child view model is
 * stored in SelectedChildItem and announced through OnSelectedChildItemChanged.
 */
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System;
using BaseViewModel = CYLATRO.MobileApp.Shared.Core.ViewModel.Base.BaseViewModel;
using IBaseViewModelParams = CYLATRO.WMS.MobileApp.ViewModel.Base.IBaseViewModelParams;

namespace CYLATRO.WMS.MobileApp.ViewModel.Components
{
    public abstract class ServiceListRequestGroupListViewModel<TGroupItemModelType, TGroupItemViewModelType,
            TChildItemViewModelType, TServiceListRequestType>
        : ServiceListRequestListViewModel<TGroupItemModelType, TGroupItemViewModelType, TServiceListRequestType>
        where TGroupItemModelType : class
        where TGroupItemViewModelType : BaseViewModel
        where TChildItemViewModelType : BaseViewModel
        where TServiceListRequestType : class, IServiceGroupListRequest<TGroupItemModelType>
    {
        private TChildItemViewModelType _selectedChildItem;

        protected abstract void ServiceListRequest_OnDidAppendChildren(TGroupItemModelType model);

        protected ServiceListRequestGroupListViewModel(IBaseViewModelParams parameters,
                                                       TServiceListRequestType serviceListRequest) : base(parameters,
            serviceListRequest)
        {
            // ServiceListRequest has already been assigned by the base constructor when this runs.
            // The handler is virtual, so the subclass override receives the event.
            ServiceListRequest.OnDidAppendChildren += ServiceListRequest_OnDidAppendChildren;
        }

        public event Action<TChildItemViewModelType> OnSelectedChildItemChanged;

        public TChildItemViewModelType SelectedChildItem
        {
            get => _selectedChildItem;
            set
            {
                _selectedChildItem = value;
                // The event fires on every assignment, even when the value is unchanged. This
                // setter raises no PropertyChanged.
                OnSelectedChildItemChanged?.Invoke(value);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // This guard keeps Dispose from throwing if the request was never set.
            if (ServiceListRequest != null)
            {
                ServiceListRequest.OnDidAppendChildren -= ServiceListRequest_OnDidAppendChildren;
            }

            base.Dispose(disposing);
        }

        protected override void SetSelectedViewModel(BaseViewModel value)
        {
            // The group type is tested first. In the grouped flat list, both type parameters are
            // the same list item type, so every entry matches here and the child branch is never
            // reached there. Values matching neither type are ignored.
            if (value is TGroupItemViewModelType)
            {
                base.SetSelectedViewModel(value);
            }
            else if (value is TChildItemViewModelType childViewModel)
            {
                SelectedChildItem = childViewModel;
            }
        }
    }
}
