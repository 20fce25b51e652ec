/*
 * Connects the AutoStore domain to the UI: progress of its service requests (get ports, port
 * state, close port, request bin) drives keyed progress dialogs, failures go to the exception
 * handler, and domain prompts become a port-choice action sheet, popups or hint broadcasts.
 * Termination is gated by CanTerminate. If the domain cannot terminate yet, a port close is
 * started and _isWaitingForPortToBeClosed is set. When that close finishes, the controller
 * navigates to the last denied process if termination is now allowed. Port-state handlers are
 * attached for one state request at a time and removed on success or failure. When the last
 * AutoStore process controller leaves navigation, the wait flag is cleared and the domain process
 * is stopped.
 */
using System;
using System.Collections.Generic;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.Model.AutoStore;
using CYLATRO.WMS.MobileApp.ViewModel.AutoStore;

namespace CYLATRO.WMS.MobileApp.Core
{
	public sealed class AutoStoreController : IAutoStoreController, IDisposable
	{
		/// <summary>
		/// Each request type gets its own dialog id, so overlapping requests show and hide their
		/// own progress without interfering.
		/// </summary>
		private const string GetPortsProgressDialogId = "AutoStoreGetPortsProgress";
		private const string GetPortStatusProgressDialogId = "AutoStoreGetPortStatusProgress";
		private const string ClosePortProgressDialogId = "ClosePortProgress";
		private const string RequestBinProgressDialogId = "RequestBinProgress";

		public AutoStoreController(IAutoStoreDomain autoStoreDomain, IProgressService progressService,
			IExceptionHandler exceptionHandler, IActionSheetService actionSheetService, ILocalizationProvider localizationProvider,
			IPopupService popupService, IViewModelFactory viewModelFactory, INavigationService navigationService, ITextBroadcastService textBroadcastService)
		{
			_progressService = progressService ?? throw new ArgumentNullException(nameof(progressService));
			_exceptionHandler = exceptionHandler ?? throw new ArgumentNullException(nameof(exceptionHandler));
			_actionSheetService = actionSheetService ?? throw new ArgumentNullException(nameof(actionSheetService));
			_localizationProvider = localizationProvider ?? throw new ArgumentNullException(nameof(localizationProvider));
			_popupService = popupService ?? throw new ArgumentNullException(nameof(popupService));
			_viewModelFactory = viewModelFactory ?? throw new ArgumentNullException(nameof(viewModelFactory));
			_navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));
			_textBroadcastService = textBroadcastService ?? throw new ArgumentNullException(nameof(textBroadcastService));

			AutoStoreDomain = autoStoreDomain ?? throw new ArgumentNullException(nameof(autoStoreDomain));
			AutoStoreDomain.GetPortServiceRequest.OnIsRefreshingChanged += GetPortsOnIsRefreshingChanged;
			AutoStoreDomain.OnShowPortChoice += OnShowPortChoice;
			AutoStoreDomain.GetPortServiceRequest.OnThrewException += GetPortsOnThrewException;
			AutoStoreDomain.OnShowStateSelected += AutoStoreDomain_OnShowStateSelected;
			AutoStoreDomain.OnChangePortRestrictedByProcess += AutoStoreDomain_OnChangePortRestrictedByProcess;
			AutoStoreDomain.ClosePortServiceRequest.OnIsRefreshingChanged += ClosePortOnIsRefreshingChanged;
			AutoStoreDomain.ClosePortServiceRequest.OnThrewException += ClosePortOnThrewException;
			AutoStoreDomain.ClosePortServiceRequest.OnSucceeded += ClosePortOnSucceeded;
			AutoStoreDomain.RequestBinServiceRequest.OnIsRefreshingChanged += RequestBin_OnIsRefreshingChanged;
			// The exception handler method is subscribed directly. Removal in Dispose works
			// because delegates made from the same method on the same instance compare equal.
			AutoStoreDomain.RequestBinServiceRequest.OnThrewException += _exceptionHandler.HandleException;
			_navigationService.OnProcessControllerRemoved += NavigationService_OnProcessControllerRemoved;
		}

		public IAutoStoreDomain AutoStoreDomain { get; }

		private void NavigationService_OnProcessControllerRemoved(IProcessController processController)
		{
			// Acts only when an AutoStore process is removed and no process controller remains
			// current; while another process is still current, the port wait and the domain
			// process are left running.
			if (processController is IAutoStoreProcess)
			{
				if (_navigationService.GetCurrentProcessController() != null)
				{
					return;
				}
				_isWaitingForPortToBeClosed = false;
				AutoStoreDomain.StopProcess();
			}
		}

		private void GetPortsOnThrewException(Exception e)
		{
			_exceptionHandler.HandleException(e);
		}

		private void GetPortsOnIsRefreshingChanged(bool isRefreshing)
		{
			_progressService.Update(isRefreshing, GetPortsProgressDialogId);
		}

		private void ClosePortOnThrewException(Exception e)
		{
			// A missing content code is not treated as an error: the user picks a content capacity
			// and ClosePort is retried with that choice. The wait flag stays set so the retried
			// close can still complete the pending termination.
			if (AutoStoreDomain.IsContentCodeMissing(e))
			{
				ShowContentCapacityChoice(AutoStoreDomain.ClosePort);
			}
			else
			{
				// On any other failure the port is cleared and the pending termination is resolved
				// before the error is reported.
				AutoStoreDomain.AutoStoreState.Port = null;
				ClosePortFinished();
				_exceptionHandler.HandleException(e);
			}
		}

		private void ClosePortOnIsRefreshingChanged(bool isRefreshing)
		{
			string text = _localizationProvider.Localize("AutoStore_ClosePort_Progress");
			_progressService.Update(isRefreshing, ClosePortProgressDialogId, text);
		}

		private void ClosePortOnSucceeded()
		{
			ClosePortFinished();
		}

		private void ClosePortFinished()
		{
			// Only closes started by CanTerminate continue here; port closes started elsewhere
			// return immediately.
			if (!_isWaitingForPortToBeClosed)
			{
				return;
			}
			// The flag is cleared before the domain check, so a second completion can never
			// navigate twice.
			_isWaitingForPortToBeClosed = false;
			if (!AutoStoreDomain.CanTerminate())
			{
				// If the domain still cannot terminate after the close, no navigation happens and
				// the user stays in the current process.
				return;
			}
			_navigationService.NavigateToLastDeniedProcess();
		}

		private void RequestBin_OnIsRefreshingChanged(bool isRefreshing)
		{
			_progressService.Update(isRefreshing, RequestBinProgressDialogId);
		}

		private void OnShowPortChoice(IList<AutoStorePort> autoStorePorts)
		{
			// The first button clears the port. Each remaining button sets one port, labelled with
			// its PortId. Each button's lambda captures that iteration's own foreach variable. For
			// ports 3 and 7, the buttons are the no-AutoStore option, "3" and "7".
			List<ActionSheetButton> list = new List<ActionSheetButton>
			{
				new ActionSheetButton(_localizationProvider.Localize("AutoStore_SelectPort_NoAutoStore"), delegate
				{
					AutoStoreDomain.Port = null;
				})
			};
			foreach (AutoStorePort port in autoStorePorts)
			{
				list.Add(new ActionSheetButton(string.Format("{0}", port.PortId), delegate
				{
					AutoStoreDomain.Port = port;
				}));
			}
			_actionSheetService.DisplayActionSheet(_localizationProvider.Localize("AutoStore_SelectPort_Title"), null, null, list.ToArray());
		}

		private void AutoStoreDomain_OnChangePortRestrictedByProcess(string error)
		{
			_textBroadcastService.Broadcast(TextBroadcastType.Hint, error);
		}

		private void AutoStoreDomain_OnShowStateSelected()
		{
			// With a port id, the state is refreshed first and the popup appears only after the
			// request succeeds. Removing before adding leaves exactly one subscription of each
			// handler, even if this runs again while a request is pending. Without a port id, the
			// popup opens directly.
			if (AutoStoreDomain.AutoStoreState.HasPortId)
			{
				RemovePortStateObservers();
				AddPortStateObservers();
				AutoStoreDomain.UpdateState();
			}
			else
			{
				DisplayStateViewModel();
			}
		}

		private void AddPortStateObservers()
		{
			AutoStoreDomain.GetPortStateServiceRequest.OnIsRefreshingChanged += GetPortStateOnIsRefreshingChanged;
			AutoStoreDomain.GetPortStateServiceRequest.OnSucceeded += GetPortStateOnSucceeded;
			AutoStoreDomain.GetPortStateServiceRequest.OnThrewException += GetPortStateOnThrewException;
		}

		private void RemovePortStateObservers()
		{
			AutoStoreDomain.GetPortStateServiceRequest.OnIsRefreshingChanged -= GetPortStateOnIsRefreshingChanged;
			AutoStoreDomain.GetPortStateServiceRequest.OnSucceeded -= GetPortStateOnSucceeded;
			AutoStoreDomain.GetPortStateServiceRequest.OnThrewException -= GetPortStateOnThrewException;
		}

		private void GetPortStateOnIsRefreshingChanged(bool isRefreshing)
		{
			_progressService.Update(isRefreshing, GetPortStatusProgressDialogId);
		}

		private void GetPortStateOnThrewException(Exception e)
		{
			// Handlers are detached before the error is reported, so later state requests started
			// elsewhere do not open the popup or report through this controller.
			RemovePortStateObservers();
			_exceptionHandler.HandleException(e);
		}

		private void GetPortStateOnSucceeded()
		{
			RemovePortStateObservers();
			DisplayStateViewModel();
		}

		private void DisplayStateViewModel()
		{
			AutoStoreStateViewModel viewModel = _viewModelFactory.CreateViewModel<AutoStoreStateViewModel>(AutoStoreDomain);
			_popupService.DisplayPopup("AutoStore.State", viewModel);
		}

		public void ShowContentCapacityChoice(Action<AutoStoreBinContent> callbackAction)
		{
			ContentCapacityChoiceViewModel viewModel = _viewModelFactory.CreateViewModel<ContentCapacityChoiceViewModel>(AutoStoreDomain);
			// The callback receives the chosen bin content. For a failed port close it is
			// AutoStoreDomain.ClosePort, so a choice re-runs the close.
			viewModel.CallbackAction = callbackAction;
			_popupService.DisplayPopup("AutoStore.ContentCapacityChoice", viewModel);
		}

		public bool CanTerminate()
		{
			// Returning false tells the caller to stop for now. The port close started here
			// resumes navigation through ClosePortFinished once it succeeds or fails.
			if (AutoStoreDomain.CanTerminate())
			{
				return true;
			}
			_isWaitingForPortToBeClosed = true;
			AutoStoreDomain.ClosePort(null);
			return false;
		}

		public void Dispose()
		{
			if (AutoStoreDomain != null)
			{
				AutoStoreDomain.GetPortServiceRequest.OnIsRefreshingChanged -= GetPortsOnIsRefreshingChanged;
				AutoStoreDomain.OnShowPortChoice -= OnShowPortChoice;
				AutoStoreDomain.GetPortServiceRequest.OnThrewException -= GetPortsOnThrewException;
				AutoStoreDomain.OnShowStateSelected -= AutoStoreDomain_OnShowStateSelected;
				AutoStoreDomain.OnChangePortRestrictedByProcess -= AutoStoreDomain_OnChangePortRestrictedByProcess;
				AutoStoreDomain.ClosePortServiceRequest.OnIsRefreshingChanged -= ClosePortOnIsRefreshingChanged;
				AutoStoreDomain.ClosePortServiceRequest.OnThrewException -= ClosePortOnThrewException;
				AutoStoreDomain.ClosePortServiceRequest.OnSucceeded -= ClosePortOnSucceeded;
				AutoStoreDomain.RequestBinServiceRequest.OnIsRefreshingChanged -= RequestBin_OnIsRefreshingChanged;
				AutoStoreDomain.RequestBinServiceRequest.OnThrewException -= _exceptionHandler.HandleException;
				// Removing port-state handlers that are not currently attached has no effect, so
				// this is needed only while a state request is pending.
				RemovePortStateObservers();
			}
			if (_navigationService != null)
			{
				_navigationService.OnProcessControllerRemoved -= NavigationService_OnProcessControllerRemoved;
			}
		}

		private readonly IProgressService _progressService;
		private readonly IExceptionHandler _exceptionHandler;
		private readonly IActionSheetService _actionSheetService;
		private readonly ILocalizationProvider _localizationProvider;
		private readonly IPopupService _popupService;
		private readonly IViewModelFactory _viewModelFactory;
		private readonly INavigationService _navigationService;
		private readonly ITextBroadcastService _textBroadcastService;
		/// <summary>
		/// Set only by CanTerminate, and cleared by ClosePortFinished or when the last AutoStore
		/// process controller is removed.
		/// </summary>
		private bool _isWaitingForPortToBeClosed;
	}
}
