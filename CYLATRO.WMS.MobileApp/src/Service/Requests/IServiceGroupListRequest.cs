using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using System;

namespace CYLATRO.WMS.MobileApp.Service.Requests;

/// <summary>
/// List request that raises an event for each original element, so callers can add child elements
/// to Data.
/// </summary>
public interface IServiceGroupListRequest<TGroupItemModelType> : IServiceListRequest<TGroupItemModelType>
{
    /// <summary>
    /// Feuert für jedes einzelne originale Element einmalig.
    /// Das Event kann verwendet werden, um den zugrundeliegenden <see cref="IServiceListRequest{TGroupItemModelType}.Data"/>
    /// mit weiteren Elementen gezielt zu befüllen.
    /// </summary>
    public event Action<TGroupItemModelType> OnDidAppendChildren;
}
