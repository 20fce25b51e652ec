/*
 * A group item exposing its child list and a method for adding further children.
 */
using System.Collections.Generic;

namespace CYLATRO.WMS.MobileApp.Model
{
    public interface IGroupItem<TChildItemModelType>
    {
        List<TChildItemModelType> Children { get; }
        void AddChildren(List<TChildItemModelType> newChildren);
    }
}
