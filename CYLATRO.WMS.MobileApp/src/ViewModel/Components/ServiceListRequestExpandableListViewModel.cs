/*
 * Group list in which each group header view model holds its own child items. When the service
 * request reports children appended to a group, it does not add flat rows. Instead, the last
 * header in Items is told to refresh its children.
 */
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using BaseViewModel = CYLATRO.MobileApp.Shared.Core.ViewModel.Base.BaseViewModel;
using IBaseViewModelParams = CYLATRO.WMS.MobileApp.ViewModel.Base.IBaseViewModelParams;

namespace CYLATRO.WMS.MobileApp.ViewModel.Components
{
    public class
        ServiceListRequestExpandableListViewModel<TGroupItemModelType, TChildItemModelType, TGroupItemViewModelType, TChildItemViewModelType, TServiceListRequestType>
        : ServiceListRequestGroupListViewModel<TGroupItemModelType, TGroupItemViewModelType, TChildItemViewModelType,
            TServiceListRequestType>
        where TGroupItemModelType : class, IGroupItem<TChildItemModelType>
        where TChildItemModelType : class
        where TGroupItemViewModelType : ListGroupHeaderViewModel<TChildItemViewModelType>
        where TChildItemViewModelType : BaseViewModel
        where TServiceListRequestType : class, IServiceGroupListRequest<TGroupItemModelType>
    {
        public ServiceListRequestExpandableListViewModel(
            IBaseViewModelParams parameters,
            TServiceListRequestType serviceListRequest
        ) : base(
            parameters,
            serviceListRequest
        )
        {
        }

        protected override void ServiceListRequest_OnDidAppendChildren(TGroupItemModelType model)
        {
            // This assumes the appended children belong to the last group in Items. The model
            // argument is not used, and Last throws if Items is still empty.
            Items.Last().UpdateItems();
        }
    }
}
