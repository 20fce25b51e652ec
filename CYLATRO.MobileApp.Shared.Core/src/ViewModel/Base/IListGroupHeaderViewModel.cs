/*
 * Header of a list group: collapsed state with a settable change callback, an item count and an
 * index lookup for items.
 */
using System;

namespace CYLATRO.MobileApp.Shared.Core.ViewModel.Base
{
    public interface IListGroupHeaderViewModel
    {
        bool Collapsed { get; }
        int Count { get; }
        Action<bool> CollapsedChanged { get; set; }
        int IndexOf(object item);
    }
}
