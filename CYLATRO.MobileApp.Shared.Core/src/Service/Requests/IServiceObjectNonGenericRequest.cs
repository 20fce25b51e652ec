using System.ComponentModel;

namespace CYLATRO.MobileApp.Shared.Core.Service.Requests
{
    /// <summary>
    /// Request with a single result, whatever its type.
    /// </summary>
    public interface IServiceObjectRequest : IServiceRequest, INotifyPropertyChanged
    {
    }
}
