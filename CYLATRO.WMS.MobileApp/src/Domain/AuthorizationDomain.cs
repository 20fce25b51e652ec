/*
 * Coordinates sign-in by password, sign-in by stored token, logout and a periodic session refresh
 * by driving three service requests and turning their refreshing, success and exception callbacks
 * into domain events and user state. Login and LoginByAuthorizationToken cancel pending work,
 * record a login name and start a request. On success, LoginFinished copies the session info into
 * UserState, sets the culture and schedules the next token refresh, so successful refreshes keep
 * rescheduling themselves. A token refresh that fails while logged in, other than with
 * UnauthorizedException, marks connectivity inactive and retries sooner. One
 * CancellationTokenSource under _lockObject cancels each earlier delay when a new one is
 * scheduled, and OnSleep and OnResume stop and restart that delay.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.MobileApp.Shared.Core.Domain;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.Logging;
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.MobileApp.Shared.Core.Properties;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.MobileApp.Shared.Core.Utils;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Benutzer;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.Service.Requests.Authorization;

namespace CYLATRO.WMS.MobileApp.Domain
{
    public sealed class AuthorizationDomain : ObservableObject, IAuthorizationDomain
    {
        private readonly IUserService _userService;
        private readonly ISettingsData _settingsData;
        private readonly ILogger _logger;
        /// <summary>
        /// Guards _cancellationTokenSource, which is read and replaced both by public calls and by
        /// the delay continuation running on another task.
        /// </summary>
        private readonly object _lockObject;
        [NotNull] private readonly IInternationalizationService _internationalizationService;
        /// <summary>
        /// Non-null marks that the next successful session info completes a login, so LoginFinished
        /// calls UserState.Login and raises OnAuthorizationSucceeded; null means the session info
        /// comes from a background refresh.
        /// </summary>
        private string _loginNameInProcess;
        /// <summary>
        /// Replaced on each scheduled refresh and set to null by CancelTokenSource; cancelling it
        /// stops the pending delay.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        private bool _connectivityActive;
        private bool _authorizationIsInProgress;
        /// <summary>
        /// UTC time of the last successful session info, used by OnResume to wait only for what
        /// remains of the active interval.
        /// </summary>
        private DateTime _sessionInfoTimestamp = DateTime.MinValue;
        /// <summary>
        /// Stored by Logout and passed to both OnLogoutSucceeded and OnLogoutFailed, so handlers
        /// know why the logout was started.
        /// </summary>
        private AuthorizationLogoutIntent _logoutIntent;

        public event Action<bool> OnAuthorizationIsInProgressChanged;
        public event Action<bool> OnConnectivityChanged;
        public event Action<Exception> OnAuthorizationByTokenFailed;
        public event Action<Exception> OnLoginFailed;
        public event Action OnAuthorizationSucceeded;
        public event Action<AuthorizationLogoutIntent, Exception> OnLogoutFailed;
        public event Action<AuthorizationLogoutIntent> OnLogoutSucceeded;

        public IUserState UserState { get; }

        /// <summary>
        /// Delay in milliseconds between refreshes while the server is reachable; the constructor
        /// sets it to 60000.
        /// </summary>
        public int ConnectivityActiveUpdateInterval { get; set; }

        /// <summary>
        /// Shorter retry delay in milliseconds after a refresh failed for connectivity reasons; the
        /// constructor sets it to 5000.
        /// </summary>
        public int ConnectivityInactiveUpdateInterval { get; set; }

        public IAuthorizationByTokenServiceRequest AuthorizationByTokenServiceRequest { get; }

        public ILoginServiceRequest LoginServiceRequest { get; }
		
        public ILogoutServiceRequest LogoutServiceRequest { get; }

        public bool ConnectivityActive
        {
            get => _connectivityActive;
            private set
            {
                // Set returns true only when the value changes, so OnConnectivityChanged fires
                // once per transition, not on every assignment.
                if (Set(ref _connectivityActive, value))
                {
                    OnConnectivityChanged?.Invoke(value);
                }
            }
        }

        public bool AuthorizationIsInProgress
        {
            get => _authorizationIsInProgress;
            private set
            {
                // Recomputed from all three requests by UpdateAuthorizationIsInProgress; the event
                // fires only on a change.
                if (Set(ref _authorizationIsInProgress, value))
                {
                    OnAuthorizationIsInProgressChanged?.Invoke(value);
                }
            }
        }

        private CancellationTokenSource CancellationTokenSource
        {
            get
            {
                // Creates a source on demand when CancelTokenSource has cleared the field; the
                // lock keeps two callers from creating different sources.
                lock (_lockObject)
                {
                    if (_cancellationTokenSource == null)
                    {
                        _cancellationTokenSource = new CancellationTokenSource();
                    }

                    return _cancellationTokenSource;
                }
            }
        }

        public AuthorizationDomain(IUserState userState,
                                   IUserService userService,
                                   IAuthorizationByTokenServiceRequest authorizationByTokenServiceRequest,
                                   ILoginServiceRequest loginServiceRequest,
                                   ILogoutServiceRequest logoutServiceRequest,
                                   ISettingsData settingsData,
                                   ILogger logger,
                                   [NotNull] IInternationalizationService internationalizationService)
        {
            // The internationalization service is checked through CodeGuard, while the other
            // dependencies use throw expressions below.
            CodeGuard.ArgumentNotNull(internationalizationService, nameof(internationalizationService));

            _lockObject = new object();

            _connectivityActive = true;

            ConnectivityActiveUpdateInterval = 60000;
            ConnectivityInactiveUpdateInterval = 5000;

            _userService = userService ?? throw new ArgumentNullException(nameof(userService));
            _settingsData = settingsData ?? throw new ArgumentNullException(nameof(settingsData));
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));

            UserState = userState ?? throw new ArgumentNullException(nameof(userState));
            AuthorizationByTokenServiceRequest = authorizationByTokenServiceRequest ?? throw new ArgumentNullException(nameof(authorizationByTokenServiceRequest));
            LoginServiceRequest = loginServiceRequest ?? throw new ArgumentNullException(nameof(loginServiceRequest));
            LogoutServiceRequest = logoutServiceRequest ?? throw new ArgumentNullException(nameof(logoutServiceRequest));
            _internationalizationService = internationalizationService;

            // Nine handlers are attached here; Dispose must detach the same nine or the requests
            // keep this instance alive.
            AuthorizationByTokenServiceRequest.OnIsRefreshingChanged += AuthorizationByTokenOnIsRefreshingChanged;
            LoginServiceRequest.OnIsRefreshingChanged += LoginIsRefreshingChanged;
            LogoutServiceRequest.OnIsRefreshingChanged += LogoutOnIsRefreshingChanged;

            AuthorizationByTokenServiceRequest.OnSucceeded += AuthorizationByTokenSucceeded;
            LoginServiceRequest.OnSucceeded += LoginSucceeded;
            LogoutServiceRequest.OnSucceeded += LogoutSucceeded;

            AuthorizationByTokenServiceRequest.OnThrewException += AuthorizationByTokenThrewException;
            LoginServiceRequest.OnThrewException += LoginThrewException;
            LogoutServiceRequest.OnThrewException += LogoutThrewException;
        }

        private void RefreshSessionInfoOnResume()
        {
            if (UserState.IsLoggedIn == false)
            {
                return;
            }

            // Example: the last success was 45000 ms ago with a 60000 ms interval, so the delay is
            // 15000; after 70000 ms, Math.Max clamps it to 0 and the refresh starts at once.
            var passedMilliseconds = (int)(DateTime.UtcNow - _sessionInfoTimestamp).TotalMilliseconds;
            var delayMilliseconds = Math.Max(0, ConnectivityActiveUpdateInterval - passedMilliseconds);

            RefreshSessionInfoAfterDelay(delayMilliseconds);
        }

        private void AuthorizationByTokenSucceeded()
        {
            // A success without session info is treated as a failed token authorization, which
            // clears the stored token when no user is logged in.
            if (AuthorizationByTokenServiceRequest.Result != null)
            {
                _logger.Log("AuthorizationDomain.AuthorizationByTokenSucceeded with result");
                LoginFinished(AuthorizationByTokenServiceRequest.Result);
            }
            else
            {
                _logger.Log("AuthorizationDomain.AuthorizationByTokenSucceeded without result");
                AuthorizationByTokenFailed(null);
            }
        }

        private void LoginSucceeded()
        {
            if (LoginServiceRequest.Result != null)
            {
                _logger.Log("AuthorizationDomain.LoginSucceeded with result");
                LoginFinished(LoginServiceRequest.Result);
            }
            else
            {
                _logger.Log("AuthorizationDomain.LoginSucceeded without result");
                // Unlike the token path, a login without a result raises OnLoginFailed with a null
                // exception and leaves the stored token untouched.
                OnLoginFailed?.Invoke(null);
            }
        }

        private void LoginFinished(SessionInfo sessionInfo)
        {
            _logger.Log("AuthorizationDomain.LoginFinished " + _loginNameInProcess);

            // Runs for password logins, token logins and each periodic refresh, so rights,
            // licences, options and flags are refreshed every time.
            UserState.Rechte = sessionInfo.BenutzerRechte;
            UserState.Lizenzen = sessionInfo.Lizenzen;
            UserState.Options = sessionInfo.Optionen;
            UserState.LagerName = sessionInfo.LagerName;
            UserState.FeatureFlags = sessionInfo.FeatureFlags;

            _settingsData.SetCurrentMobileServerUserContactDetails(sessionInfo.BenutzerContactDetails);

            // Falls back to the current server's last login user id when the session info carries
            // no contact details.
            var loginUserId = sessionInfo.BenutzerContactDetails?.Key ??
                                       _settingsData.CurrentMobileServer.LastLoginUserId;

            // A null id compares as false here, so the culture is only changed for a known
            // positive user id.
            if (loginUserId > 0)
            {
                var cultureInfoName = _settingsData.CurrentMobileServer?.GetCultureInfoNameForUserId(loginUserId.Value);

                _internationalizationService.SetCultureInfoByName(cultureInfoName);
            }

            if (_loginNameInProcess != null)
            {
                // The server's login name takes precedence over the name given at login.
                UserState.Login(loginUserId,
                    sessionInfo.BenutzerContactDetails?.LoginName ?? _loginNameInProcess);

                _loginNameInProcess = null;
                OnAuthorizationSucceeded?.Invoke();
            }

            // Records the success, restores connectivity and schedules the next refresh after the
            // active interval.
            _sessionInfoTimestamp = DateTime.UtcNow;
            ConnectivityActive = true;
            RefreshSessionInfoAfterDelay(ConnectivityActiveUpdateInterval);
        }

        private void RefreshSessionInfoAfterDelay(int interval)
        {
            CancellationToken cancellationToken;
            lock (_lockObject)
            {
                // The previous source is cancelled before it is replaced, so its pending delay
                // cannot also start a refresh.
                _cancellationTokenSource?.Cancel();
                _cancellationTokenSource = new CancellationTokenSource();
                cancellationToken = CancellationTokenSource.Token;
            }

            // The token is passed to both the delay and the continuation with NotOnCanceled, so a
            // cancelled delay normally never runs the body.
            Task.Delay(interval, cancellationToken).ContinueWith(t =>
            {
                if (t.IsCanceled)
                {
                    return;
                }

                // Checked again under the lock because OnSleep or CancelRequests may have cleared
                // or cancelled the source after the delay finished.
                lock (_lockObject)
                {
                    if (_cancellationTokenSource == null)
                    {
                        return;
                    }

                    if (_cancellationTokenSource.IsCancellationRequested)
                    {
                        return;
                    }
                }

                // A refresh is only started for a logged-in user; after logout the loop stops
                // here.
                if (UserState.IsLoggedIn == false)
                {
                    return;
                }

                _logger.Log("AuthorizationDomain.RefreshSessionInfoAfterDelay");
                AuthorizationByTokenServiceRequest.Refresh();
            },
            cancellationToken,
            TaskContinuationOptions.NotOnCanceled,
            TaskScheduler.Current).FireAndForget(e =>
            {
                // Cancellation is the expected way this chain ends, so only other exceptions are
                // logged.
                if (e is TaskCanceledException)
                {
                    return;
                }

                _logger.Log(e, "AuthorizationDomain.RefreshSessionInfoAfterDelay");
            });
        }

        private void LogoutSucceeded()
        {
            // Result is a flag; when false, the user stays logged in and OnLogoutFailed fires with
            // a null exception.
            if (LogoutServiceRequest.Result)
            {
                _logger.Log("AuthorizationDomain.LogoutSucceeded with result");
                UserState.Logout();
                OnLogoutSucceeded?.Invoke(_logoutIntent);
            }
            else
            {
                _logger.Log("AuthorizationDomain.LogoutSucceeded without result");
                OnLogoutFailed?.Invoke(_logoutIntent, null);
            }
        }

        private void UpdateAuthorizationIsInProgress()
        {
            // A token refresh counts as authorization only while nobody is logged in, so the
            // background refreshes of a logged-in user do not show progress.
            if (AuthorizationByTokenServiceRequest.IsRefreshing && !UserState.IsLoggedIn)
            {
                AuthorizationIsInProgress = true;
                return;
            }

            if (LoginServiceRequest.IsRefreshing)
            {
                AuthorizationIsInProgress = true;
                return;
            }

            if (LogoutServiceRequest.IsRefreshing)
            {
                AuthorizationIsInProgress = true;
                return;
            }

            AuthorizationIsInProgress = false;
        }

        /// <summary>
        /// The three refreshing handlers ignore their argument and recompute the state from every
        /// request, so any order of changes gives the same result.
        /// </summary>
        private void LogoutOnIsRefreshingChanged(bool isRefreshing)
        {
            UpdateAuthorizationIsInProgress();
        }

        private void LoginIsRefreshingChanged(bool isRefreshing)
        {
            UpdateAuthorizationIsInProgress();
        }

        private void AuthorizationByTokenOnIsRefreshingChanged(bool isRefreshing)
        {
            UpdateAuthorizationIsInProgress();
        }

        private void LogoutThrewException(Exception exception)
        {
            _logger.Log(exception, "AuthorizationDomain.LogoutThrewException");
            OnLogoutFailed?.Invoke(_logoutIntent, exception);
        }

        private void LoginThrewException(Exception exception)
        {
            _logger.Log(exception, "AuthorizationDomain.LoginThrewException");
            OnLoginFailed?.Invoke(exception);
        }

        private void AuthorizationByTokenThrewException(Exception exception)
        {
            _logger.Log(exception, "AuthorizationDomain.AuthorizationByTokenThrewException");

            // The type check is exact, so only UnauthorizedException itself counts as rejection;
            // any other exception, or a null one, while logged in is treated as lost connectivity
            // and retried after the inactive interval.
            if (UserState.IsLoggedIn && exception?.GetType() != typeof(UnauthorizedException))
            {
                ConnectivityActive = false;
                RefreshSessionInfoAfterDelay(ConnectivityInactiveUpdateInterval);
            }
            else
            {
                AuthorizationByTokenFailed(exception);
            }
        }

        private void AuthorizationByTokenFailed(Exception exception)
        {
            // The stored token is cleared only when no user is logged in; a logged-in user keeps
            // it.
            if (UserState.IsLoggedIn == false)
            {
                _logger.Log("AuthorizationDomain.AuthorizationByTokenFailed SetCurrentMobileServerToken(null)");
                _settingsData.SetCurrentMobileServerToken(null);
            }

            OnAuthorizationByTokenFailed?.Invoke(exception);
        }

        private void CancelTokenSource()
        {
            lock (_lockObject)
            {
                _cancellationTokenSource?.Cancel();
                // Setting the field to null makes a continuation that is already running stop at
                // its null check.
                _cancellationTokenSource = null;
            }
        }

        public void Login(string loginName, string password)
        {
            // Cancels the refresh delay and all three requests first, so none of them can finish
            // during the new attempt.
            CancelRequests(false);

            _loginNameInProcess = loginName;

            LoginServiceRequest.Username = loginName;
            LoginServiceRequest.Passwort = password;
            LoginServiceRequest.Refresh();
        }

        public void LoginByAuthorizationToken()
        {
            _logger.Log("AuthorizationDomain.LoginByAuthorizationToken");

            CancelRequests(false);

            // Using the last login user name makes LoginFinished treat a successful token
            // authorization as a completed login.
            _loginNameInProcess = _settingsData.CurrentMobileServer.LastLoginUserName;
            AuthorizationByTokenServiceRequest.Refresh();
        }

        public void Logout(AuthorizationLogoutIntent intent = AuthorizationLogoutIntent.EndBenutzerSitzung)
        {
            _logger.Log($"{nameof(AuthorizationDomain)}.{nameof(Logout)}({intent})");

            // The intent is stored before the request starts, so both outcome events report it.
            _logoutIntent = intent;
            CancelRequests(false);
            LogoutServiceRequest.Refresh();
        }

        public void OnSleep()
        {
            _logger.Log("AuthorizationDomain.OnSleep");
            // Only the scheduled refresh is stopped; OnResume schedules it again from the stored
            // timestamp.
            CancelTokenSource();
        }

        public void OnResume()
        {
            _logger.Log("AuthorizationDomain.OnResume");
            RefreshSessionInfoOnResume();
        }

        public void CancelRequests(bool executeCancelAction = false)
        { 
            // Connectivity is reset to true, so a new attempt does not start in the inactive
            // state.
            ConnectivityActive = true;
            CancelTokenSource();
            AuthorizationByTokenServiceRequest.Cancel();
            LoginServiceRequest.Cancel();
            LogoutServiceRequest.Cancel();

            if (executeCancelAction)
            {
                // With executeCancelAction, the token-failure path runs with an
                // OperationCanceledException, which also clears the stored token when nobody is
                // logged in.
                AuthorizationByTokenFailed(new OperationCanceledException("Abbruch durch Userinteraktion"));
            }
        }

        public void Dispose()
        {
            // Detaches the nine handlers attached in the constructor.
            AuthorizationByTokenServiceRequest.OnIsRefreshingChanged -= AuthorizationByTokenOnIsRefreshingChanged;
            LoginServiceRequest.OnIsRefreshingChanged -= LoginIsRefreshingChanged;
            LogoutServiceRequest.OnIsRefreshingChanged -= LogoutOnIsRefreshingChanged;
            AuthorizationByTokenServiceRequest.OnSucceeded -= AuthorizationByTokenSucceeded;
            LoginServiceRequest.OnSucceeded -= LoginSucceeded;
            LogoutServiceRequest.OnSucceeded -= LogoutSucceeded;
            AuthorizationByTokenServiceRequest.OnThrewException -= AuthorizationByTokenThrewException;
            LoginServiceRequest.OnThrewException -= LoginThrewException;
            LogoutServiceRequest.OnThrewException -= LogoutThrewException;
        }
    }
}
