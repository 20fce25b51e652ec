/*
 * A service request with one typed result that can be read and set.
 */
using System.ComponentModel;

namespace CYLATRO.MobileApp.Shared.Core.Service.Requests
{
    public interface IServiceObjectRequest<T> : IServiceObjectRequest, IServiceRequest, INotifyPropertyChanged
    {
        T Result { get; set; }
    }
}
