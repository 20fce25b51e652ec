/*
 * Turns events raised by the authorization domain into UI reactions: a cancellable progress dialog
 * while authorization runs, navigation to the dashboard or startup screen, alerts or exception
 * handling on failures, and quitting the app after a logout with the QuitApp intent. The
 * constructor subscribes every handler and Dispose removes the same set, so the controller keeps
 * reacting until it is disposed. A second, separately keyed progress dialog is shown while the
 * user is logged in but connectivity is inactive. It is re-evaluated both on connectivity changes
 * and when the user's IsLoggedIn property changes. Cancelling that dialog logs out with the
 * SwitchUser intent.
 */
using System;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Domain;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.Logging;
using CYLATRO.MobileApp.Shared.Core.Utils;
using CYLATRO.WMS.MobileApp.Domain;

namespace CYLATRO.WMS.MobileApp.Core
{
	public sealed class AuthorizationController : IAuthorizationController, CYLATRO.MobileApp.Shared.Core.IAuthorizationController, IDisposable
	{
		/// <summary>
		/// Separate ids let the progress service track the two dialogs independently, so showing or
		/// dismissing one never affects the other.
		/// </summary>
		private const string ProgressDialogId = "AuthorizationProgress";
		private const string ConnectivityDialogId = "AuthorizationConnectivity";

		public AuthorizationController(CYLATRO.WMS.MobileApp.Domain.IAuthorizationDomain authorizationDomain, IProgressService progressService,
			IApplicationController applicationController, IExceptionHandler exceptionHandler, IAlertService alertService,
			ILocalizationProvider localizationProvider, IPopupPresenter popupPresenter, ILogger logger)
		{
			_progressService = progressService ?? throw new ArgumentNullException(nameof(progressService));
			_applicationController = applicationController ?? throw new ArgumentNullException(nameof(applicationController));
			_exceptionHandler = exceptionHandler ?? throw new ArgumentNullException(nameof(exceptionHandler));
			_alertService = alertService ?? throw new ArgumentNullException(nameof(alertService));
			_localizationProvider = localizationProvider ?? throw new ArgumentNullException(nameof(localizationProvider));
			_popupPresenter = popupPresenter ?? throw new ArgumentNullException(nameof(popupPresenter));
			_logger = logger ?? throw new ArgumentNullException(nameof(logger));

			AuthorizationDomain = authorizationDomain ?? throw new ArgumentNullException(nameof(authorizationDomain));
			// Every subscription here is mirrored in Dispose; a handler added here but not removed
			// there keeps the domain holding a reference to this controller.
			AuthorizationDomain.OnAuthorizationIsInProgressChanged += AuthorizationAuthorizationIsInProgressChanged;
			AuthorizationDomain.OnConnectivityChanged += AuthorizationOnConnectivityChanged;
			AuthorizationDomain.OnAuthorizationByTokenFailed += AuthorizationByTokenFailed;
			AuthorizationDomain.OnLoginFailed += AuthorizationLoginFailed;
			AuthorizationDomain.OnAuthorizationSucceeded += AuthorizationSucceeded;
			AuthorizationDomain.OnLogoutFailed += AuthorizationLogoutFailed;
			AuthorizationDomain.OnLogoutSucceeded += AuthorizationLogoutSucceeded;
			AuthorizationDomain.UserState.PropertyChanged += UserState_PropertyChanged;
		}

		public CYLATRO.WMS.MobileApp.Domain.IAuthorizationDomain AuthorizationDomain { get; }

		/// <summary>
		/// Explicit implementation hands out the same domain object through the shared controller
		/// interface.
		/// </summary>
		CYLATRO.MobileApp.Shared.Core.Domain.IAuthorizationDomain CYLATRO.MobileApp.Shared.Core.IAuthorizationController.AuthorizationDomain => AuthorizationDomain;

		private void AuthorizationAuthorizationIsInProgressChanged(bool isInProgress)
		{
			// Showing only when no dialog with this id is already up keeps repeated true
			// notifications from stacking dialogs.
			if (isInProgress && !_progressService.IsShowingProgress(ProgressDialogId))
			{
				_progressService.Show(ProgressDialogId, null, _localizationProvider.Localize("Authorization_CancelRequest"), CancelCurrentProgress);
			}
			else
			{
					// Also reached when isInProgress is true but the dialog is already showing.
					// Dismissal waits 100 ms and then rechecks the domain flag, so if
					// authorization is (again) in progress by then, the dialog stays up instead of
					// closing and reopening.
					Task.Delay(100).ContinueWith(t =>
					{
						if (!AuthorizationDomain.AuthorizationIsInProgress)
						{
							_progressService.Dismiss(ProgressDialogId);
						}
					},
					TaskScheduler.Current).FireAndForget(_logger);
			}
		}

		private void CancelCurrentProgress()
		{
			AuthorizationDomain.CancelRequests(true);
		}

		private void AuthorizationOnConnectivityChanged(bool active)
		{
			UpdateConnectivityProgressVisibility();
		}

		private void AuthorizationByTokenFailed(Exception exception)
		{
			// A failed token authorization for a logged-in user is reported as an error; otherwise
			// the user is sent to the startup screen. The popup is closed in both cases.
			if (AuthorizationDomain.UserState.IsLoggedIn)
			{
				_exceptionHandler.HandleException(exception);
			}
			else
			{
				_applicationController.NavigateToStartup();
			}
			_popupPresenter.ClosePopup();
		}

		private void AuthorizationSucceeded()
		{
			_logger.Log("AuthorizationController.AuthorizationSucceeded");
			_applicationController.NavigateToDashboard();
		}

		private void AuthorizationLogoutSucceeded(AuthorizationLogoutIntent authorizationLogoutIntent)
		{
			_logger.Log("AuthorizationController.AuthorizationLogoutSucceeded");
			ContinueAfterLogout(authorizationLogoutIntent);
		}

		private void AuthorizationLogoutFailed(AuthorizationLogoutIntent authorizationLogoutIntent, Exception exception)
		{
			_logger.Log(exception, "AuthorizationController.AuthorizationLogoutFailed");
			// With the QuitApp intent no alert or exception handling happens before quitting. A
			// null exception means the logout was rejected without an error, which shows the
			// invalid-logout alert.
			if (authorizationLogoutIntent != AuthorizationLogoutIntent.QuitApp)
			{
				if (exception == null)
				{
					DisplayInvalidLogoutAlert();
				}
				else
				{
					_exceptionHandler.HandleException(exception);
				}
			}
			// The local user state is logged out even though the logout call failed, so the app
			// continues exactly as after a successful logout.
			AuthorizationDomain.UserState.Logout();
			ContinueAfterLogout(authorizationLogoutIntent);
		}

		private void ContinueAfterLogout(AuthorizationLogoutIntent authorizationLogoutIntent)
		{
			if (authorizationLogoutIntent == AuthorizationLogoutIntent.QuitApp)
			{
				_applicationController.QuitApp();
			}
			else
			{
				_applicationController.NavigateToStartup();
			}
		}

		private void ShowConnectivityProgress()
		{
			if (_progressService.IsShowingProgress(ConnectivityDialogId))
			{
				return;
			}
			string text = _localizationProvider.Localize("ConnectivityError_Progress_Text");
			string text2 = _localizationProvider.Localize("ConnectivityError_Progress_Cancel");
			_progressService.Show(ConnectivityDialogId, text, text2, ConnectivityErrorAlertCancelled);
		}

		private void DismissConnectivityProgress()
		{
			if (_progressService.IsShowingProgress(ConnectivityDialogId))
			{
				_progressService.Dismiss(ConnectivityDialogId);
			}
		}

		private void UserState_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Only IsLoggedIn changes affect the connectivity dialog; other property changes are
			// ignored.
			if (e.PropertyName.Equals("IsLoggedIn"))
			{
				UpdateConnectivityProgressVisibility();
			}
		}

		private void UpdateConnectivityProgressVisibility()
		{
			// The dialog is shown only when connectivity is inactive and the user is logged in.
			// For example, connectivity false and logged in true shows it; a later logout flips
			// IsLoggedIn and dismisses it.
			if (AuthorizationDomain.ConnectivityActive || !AuthorizationDomain.UserState.IsLoggedIn)
			{
				DismissConnectivityProgress();
			}
			else
			{
				ShowConnectivityProgress();
			}
		}

		private void ConnectivityErrorAlertCancelled()
		{
			DismissConnectivityProgress();
			// The dialog is dismissed before logging out. The resulting logout succeeded or failed
			// event then leads through ContinueAfterLogout to the startup screen.
			AuthorizationDomain.Logout(AuthorizationLogoutIntent.SwitchUser);
		}

		private void AuthorizationLoginFailed(Exception exception)
		{
			_logger.Log(exception, "AuthorizationController.AuthorizationLoginFailed");
			// A null exception means the credentials were rejected and shows the invalid-login
			// alert; a real exception goes to the exception handler.
			if (exception == null)
			{
				DisplayInvalidLoginAlert();
			}
			else
			{
				_exceptionHandler.HandleException(exception);
			}
		}

		private void DisplayInvalidLoginAlert()
		{
			string text = _localizationProvider.Localize("login_invalid_alert_title");
			string text2 = _localizationProvider.Localize("login_invalid_alert_message");
			string text3 = _localizationProvider.Localize("login_invalid_alert_close_button");
			_alertService.DisplayAlert(text, text2, text3, null);
		}

		private void DisplayInvalidLogoutAlert()
		{
			string text = _localizationProvider.Localize("Logout_invalid_alert_title");
			string text2 = _localizationProvider.Localize("Logout_invalid_alert_message");
			string text3 = _localizationProvider.Localize("Logout_invalid_alert_close_button");
			_alertService.DisplayAlert(text, text2, text3, null);
		}

		public void Dispose()
		{
			if (AuthorizationDomain != null)
			{
				AuthorizationDomain.OnAuthorizationIsInProgressChanged -= AuthorizationAuthorizationIsInProgressChanged;
				AuthorizationDomain.OnConnectivityChanged -= AuthorizationOnConnectivityChanged;
				AuthorizationDomain.OnAuthorizationByTokenFailed -= AuthorizationByTokenFailed;
				AuthorizationDomain.OnLoginFailed -= AuthorizationLoginFailed;
				AuthorizationDomain.OnAuthorizationSucceeded -= AuthorizationSucceeded;
				AuthorizationDomain.OnLogoutFailed -= AuthorizationLogoutFailed;
				AuthorizationDomain.OnLogoutSucceeded -= AuthorizationLogoutSucceeded;
				AuthorizationDomain.UserState.PropertyChanged -= UserState_PropertyChanged;
			}
		}

		private readonly IProgressService _progressService;
		private readonly IApplicationController _applicationController;
		private readonly IExceptionHandler _exceptionHandler;
		private readonly IAlertService _alertService;
		private readonly ILocalizationProvider _localizationProvider;
		private readonly IPopupPresenter _popupPresenter;
		private readonly ILogger _logger;
	}
}
