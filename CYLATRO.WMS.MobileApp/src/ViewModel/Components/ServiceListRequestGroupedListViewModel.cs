/*
 * Flattens groups into a single list. For each result group, it adds the group's view model
 * followed by one view model per child, all typed as the shared list item view model. When a group
 * later receives more children, they are built the same way and handed to SetItems as an appended
 * batch.
 */
using System.Collections.Generic;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Components;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using BaseViewModel = CYLATRO.MobileApp.Shared.Core.ViewModel.Base.BaseViewModel;
using IBaseViewModelParams = CYLATRO.WMS.MobileApp.ViewModel.Base.IBaseViewModelParams;

namespace CYLATRO.WMS.MobileApp.ViewModel.Components
{
    public class ServiceListRequestGroupedListViewModel<TGroupItemModelType, TChildItemModelType, TGroupItemViewModelType,
            TChildItemViewModelType, TListItemViewModel, TServiceListRequestType>
        : ServiceListRequestGroupListViewModel<TGroupItemModelType, TListItemViewModel, TListItemViewModel,
            TServiceListRequestType>
        where TGroupItemModelType : class, IGroupItem<TChildItemModelType>
        where TChildItemModelType : class
        where TGroupItemViewModelType : TListItemViewModel
        where TChildItemViewModelType : TListItemViewModel
        where TListItemViewModel : BaseViewModel
        where TServiceListRequestType : class, IServiceGroupListRequest<TGroupItemModelType>
    {
        public ServiceListRequestGroupedListViewModel(IBaseViewModelParams parameters,
                                                      TServiceListRequestType serviceListRequest) : base(
            parameters, serviceListRequest)
        {
        }

        /// <summary>
        /// For example, a group with 3 children adds 4 entries: the header first, then its children
        /// in their original order.
        /// </summary>
        protected override void AddViewModelsForResultItem(TGroupItemModelType model, List<TListItemViewModel> viewModels)
        {
            var groupViewModel = CreateViewModel<TGroupItemViewModelType>(model);

            viewModels.Add(groupViewModel);

            AddViewModelsForChildren(viewModels, model);
        }

        /// <summary>
        /// This method is virtual, so subclasses can change how children become view models. Both
        /// the initial load and later appends use it.
        /// </summary>
        protected virtual void AddViewModelsForChildren(List<TListItemViewModel> viewModels, TGroupItemModelType model)
        {
            // The null-conditional comparison is false when Children is null, so a null or empty
            // child list adds nothing.
            if (model.Children?.Count > 0)
            {
                viewModels.AddRange(model.Children.Select(CreateViewModel<TChildItemViewModelType>));
            }
        }

        protected override void ServiceListRequest_OnDidAppendChildren(TGroupItemModelType model)
        {
            var items = new List<TListItemViewModel>();

            AddViewModelsForChildren(items, model);

            // This passes true, as the other append paths in these files do, instead of the false
            // used when a whole result is rebuilt.
            SetItems(items, true);
        }
    }
}
