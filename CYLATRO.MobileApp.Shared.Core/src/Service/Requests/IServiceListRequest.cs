/*
 * Adds appending of further results to a service request. It exposes Offset, Limit, flags for
 * whether appending is enabled, possible or under way, and an event for that flag. The generic
 * form adds a typed ResultList and a selected item with its change event.
 */
using System;
using System.ComponentModel;
using CYLATRO.MobileApp.Shared.Core.Model;

namespace CYLATRO.MobileApp.Shared.Core.Service.Requests
{
    public interface IServiceListRequest : IServiceRequest, INotifyPropertyChanged
    {
        event Action<bool> OnIsAppendingChanged;

        bool IsAppendEnabled { get; }
        bool AreThereMoreItemsToAppend { get; }

        int Offset { get; }

        int Limit { get; }

        bool CanAppendBeExecuted { get; }

        bool IsAppending { get; }

        void Append();

        System.Threading.Tasks.Task AppendAsync();
    }

    public interface IServiceListRequest<T> : IServiceListRequest, IServiceRequest, INotifyPropertyChanged
    {
        event Action<T> OnSelectedItemChanged;

        ObservableRangeCollection<T> ResultList { get; }
        T SelectedItem { get; set; }
    }
}
