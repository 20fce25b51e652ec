using System;
using System.Threading.Tasks;

namespace CYLATRO.MobileApp.Shared.Core
{
    /// <summary>
    /// Asynchronous alert contract in a one-button and a two-button form; each button label comes
    /// with its own action, and IsDisplayingAlert reports an open alert.
    /// </summary>
    public interface IAlertPresenter
    {
        bool IsDisplayingAlert { get; }

        Task DisplayAlertAsync(string title, string message, string cancel, Action cancelAction);

        Task DisplayAlertAsync(
            string title,
            string message,
            string accept,
            Action acceptAction,
            string cancel,
            Action cancelAction);
    }
}
