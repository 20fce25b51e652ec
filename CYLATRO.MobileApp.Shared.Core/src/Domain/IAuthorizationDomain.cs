using System;

namespace CYLATRO.MobileApp.Shared.Core.Domain
{
    /// <summary>
    /// Login state and token login; events report progress, token failures and success.
    /// </summary>
    public interface IAuthorizationDomain
    {
        /// <summary>
        /// Raised with the new value of AuthorizationIsInProgress.
        /// </summary>
        event System.Action<bool> OnAuthorizationIsInProgressChanged;

        /// <summary>
        /// Raised with the failure when login by token fails.
        /// </summary>
        event System.Action<Exception> OnAuthorizationByTokenFailed;

        event System.Action OnAuthorizationSucceeded;

        bool AuthorizationIsInProgress { get; }

        void LoginByAuthorizationToken();

        /// <summary>
        /// Lifecycle hooks for the app going to background and back.
        /// </summary>
        void OnSleep();
        void OnResume();

        /// <summary>
        /// Bricht den Anmeldevorgang ab.
        /// </summary>
        /// <param name="executeCancelAction"><value>true</value> wenn eine evtl. anfallende Stornoaktion pro Service ausgeführt werden soll, sonst false</param>
        void CancelRequests(bool executeCancelAction = false);
    }
}
