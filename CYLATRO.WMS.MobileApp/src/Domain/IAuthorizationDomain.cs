using System;
using CYLATRO.MobileApp.Shared.Core.Domain;
using CYLATRO.WMS.MobileApp.Model.Benutzer;

namespace CYLATRO.WMS.MobileApp.Domain
{
    /// <summary>
    /// Extends the shared authorization with login and logout events and connectivity checks.
    /// </summary>
    public interface IAuthorizationDomain
        : CYLATRO.MobileApp.Shared.Core.Domain.IAuthorizationDomain
    {
        event Action<Exception> OnLoginFailed;
        /// <summary>
        /// The intent passed to Logout is handed back in both the success and the failure event.
        /// </summary>
        event Action<AuthorizationLogoutIntent, Exception> OnLogoutFailed;
        event Action<AuthorizationLogoutIntent> OnLogoutSucceeded;
        event Action<bool> OnConnectivityChanged;

        /// <summary>
        /// The state of the logged-in user.
        /// </summary>
        IUserState UserState { get; }

        /// <summary>
        /// How often (interval in seconds) the app should check the server/network connectivity while application is in Active state (in foreground). Use a value of 0 or negative to disable interval-checking.
        /// Default is 60 (seconds). Set this value before login to use a custom value.
        /// </summary>
        int ConnectivityActiveUpdateInterval { get; set; }
        /// <summary>
        /// How often (interval in seconds) the app should check the server/network connectivity while application is in Inactive state (in background or suspended). Use a value of 0 or negative to disable interval-checking.
        /// Default is -1 (interval-checks disabled). Set this value before login to use a custom value.
        /// </summary>
        int ConnectivityInactiveUpdateInterval { get; set; }

        /// <summary>
        /// Reports whether the connection is up, as checked by the interval checks.
        /// </summary>
        bool ConnectivityActive { get; } // internal flag to check if connection is properly established or not.
        /// <summary>
        /// The outcome comes through the events, not a return value.
        /// </summary>
        void Login(string loginName, string password);
        /// <summary>
        /// Hides the base Logout and adds an intent, which defaults to None.
        /// </summary>
        new void Logout(AuthorizationLogoutIntent intent = AuthorizationLogoutIntent.None);
    }
}
