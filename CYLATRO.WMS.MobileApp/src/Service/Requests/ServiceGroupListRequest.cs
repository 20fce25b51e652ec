/*
 * Treats the results as groups identified by KeyObject.Key, and each group holds children. List
 * counts weigh each group by its children. When a new page begins with the group that ended the
 * previous page, the children of that group are merged into the existing entry and no second group
 * is added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core.Service;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model;
using IServiceProvider = CYLATRO.MobileApp.Shared.Core.IServiceProvider;

namespace CYLATRO.WMS.MobileApp.Service.Requests
{
    public class ServiceGroupListRequest<TGroupItemModelType, TChildItemModelType> : ServiceListRequest<TGroupItemModelType>,
        IServiceGroupListRequest<TGroupItemModelType>
        where TGroupItemModelType : KeyObject, IGroupItem<TChildItemModelType>

    {
        public ServiceGroupListRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        /// <summary>
        /// Raised with the incoming group whose children were just merged into the last existing
        /// group.
        /// </summary>
        public event Action<TGroupItemModelType> OnDidAppendChildren;

        protected override int GetListCount(List<TGroupItemModelType> list)
        {
            lock (LockObject)
            {
                // A group counts as its child count, or as 1 when Children is null or empty, so
                // children of 3, 0 and null give 3 + 1 + 1 = 5.
                return list.Sum(a => a.Children?.Count > 0 ? a.Children.Count : 1);
            }
        }

        protected override void AppendListToResult(List<TGroupItemModelType> list)
        {
            lock (LockObject)
            {
                if (ResultList?.Count > 0 && list?.Count > 0)
                {
                    var last = ResultList.Last();
                    var first = list.First();
                    // For example, if the results end with key 7 and the page is [7, 8], the
                    // children of 7 join the existing group and only group 8 is appended.
                    if (last.Key == first.Key)
                    {
                        last.AddChildren(first.Children);
                        OnDidAppendChildren?.Invoke(first);
                        var newList = new List<TGroupItemModelType>(list);
                        newList.Remove(first);
                        ResultList.AddRange(newList, System.Collections.Specialized.NotifyCollectionChangedAction.Add);
                        return;
                    }
                }
            }

            // Reached when either list is empty or the keys differ, and this call runs outside the
            // lock.
            base.AppendListToResult(list);
        }
    }
}
