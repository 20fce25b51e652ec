/*
 * Common contract of service requests: a RequestStatus, a refreshing flag, an Exception and a
 * request identifier. Calls cover refresh, refresh only when blank, cancel and reset. Events
 * report success, a thrown exception and changes to the refreshing flag.
 */
using System;
using System.ComponentModel;

namespace CYLATRO.MobileApp.Shared.Core.Service.Requests
{
    public interface IServiceRequest : INotifyPropertyChanged
    {
        event Action OnSucceeded;

        event Action<Exception> OnThrewException;

        event Action<bool> OnIsRefreshingChanged;

        bool IsRefreshing { get; }

        ServiceRequestStatus RequestStatus { get; }

        Exception Exception { get; }

        Guid RequestId { get; }

        void Refresh();

        System.Threading.Tasks.Task RefreshAsync();

        void RefreshIfBlank();

        void Cancel();

        void CancelIfRefreshing();

        void Reset();
    }
}
