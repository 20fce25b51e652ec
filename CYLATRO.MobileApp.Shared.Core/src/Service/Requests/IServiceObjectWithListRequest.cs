/*
 * Combines an object request with list appending, and raises an event with the object after items
 * from it are appended.
 */
using System;
using System.ComponentModel;

namespace CYLATRO.MobileApp.Shared.Core.Service.Requests
{
    public interface IServiceObjectWithListRequest<T> : IServiceObjectRequest<T>, IServiceObjectRequest, IServiceRequest, INotifyPropertyChanged, IServiceListRequest
    {
        event Action<T> OnDidAppendItemsFromObject;
    }
}
