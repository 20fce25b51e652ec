/*
 * Runs a plain action, or an awaitable function, on the main thread.
 */
using System;
using System.Threading.Tasks;

namespace CYLATRO.MobileApp.Shared.Core
{
    public interface IMainThreadDispatcher
    {
        void Invoke(Action action);
        Task InvokeAsync(Func<Task> func);
    }
}
