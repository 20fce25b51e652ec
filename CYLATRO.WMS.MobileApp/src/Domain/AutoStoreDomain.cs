/*
 * Connects one AutoStore port to the active process and keeps that port's state current by
 * polling. StartProcess or ChangePort loads the port list. GetPorts_OnSucceeded then either picks
 * the remembered port or hands the list to OnShowPortChoice. Setting Port pushes the port id into
 * the four port-bound requests and requests a fresh state. Every successful state, bin or close
 * request stores the returned state and schedules another state request 5000 ms later; a newer
 * schedule cancels the older one, and clearing the port or stopping the process cancels polling.
 * Dispose removes the event subscriptions made in the constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.MobileApp.Shared.Core.Logging;
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.MobileApp.Shared.Core.Utils;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.AutoStore;
using CYLATRO.WMS.MobileApp.Model.Benutzer;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.Service.Requests.AutoStore;
#nullable enable
namespace CYLATRO.WMS.MobileApp.Domain
{
	public sealed class AutoStoreDomain : ObservableObject, IAutoStoreDomain, INotifyPropertyChanged,
		IDisposable
	{
		/// <summary>
		/// Guards _cancellationTokenSource, so that replacing it, cancelling it and checking it in
		/// the delayed continuation never interleave.
		/// </summary>
		private readonly object _lockObject;
		private readonly IUserState _userState;
		private readonly ILogger _logger;
		private readonly ISettingsData _settingsData;

		/// <summary>
		/// Source for the pending delayed refresh; null once CancelTokenSource has run and no new
		/// delay has been scheduled.
		/// </summary>
		private CancellationTokenSource? _cancellationTokenSource;
		private IAutoStoreProcess? _currentProcess;
		/// <summary>
		/// True when the port list was loaded by StartProcess and false when it was loaded by
		/// ChangePort; GetPorts_OnSucceeded auto-selects the remembered port only when this is
		/// true.
		/// </summary>
		private bool _readPortFromSettings;

		/// <summary>
		/// Milliseconds between receiving a port state and requesting the next one.
		/// </summary>
		private const int PortStateUpdateInterval = 5000;

		public const string ErrorContentCodeMissingIndex = "Autostore_Error_ContentCodeMissing";

		public AutoStoreDomain(
			IUserState userState,
			IAutoStoreState autoStoreState,
			IGetAllAutoStorePortServiceRequest getPortServiceRequest,
			IGetAutoStorePortStateServiceRequest getPortStateServiceRequest,
			IRequestAutoStoreBinServiceRequest requestBinServiceRequest,
			ICloseAutoStoreBinServiceRequest closeBinServiceRequest,
			ICloseAutoStorePortServiceRequest closePortServiceRequest,
			ILogger logger,
			ISettingsData settingsData)
		{
			_lockObject = new object();
			_userState = userState ?? throw new ArgumentNullException(nameof(userState));
			_logger = logger ?? throw new ArgumentNullException(nameof(logger));
			_settingsData = settingsData ?? throw new ArgumentNullException(nameof(settingsData));

			AutoStoreState = autoStoreState ?? throw new ArgumentNullException(nameof(autoStoreState));
			GetPortServiceRequest =
				getPortServiceRequest ?? throw new ArgumentNullException(nameof(getPortServiceRequest));
			GetPortStateServiceRequest = getPortStateServiceRequest ??
			                             throw new ArgumentNullException(nameof(getPortStateServiceRequest));
			RequestBinServiceRequest =
				requestBinServiceRequest ?? throw new ArgumentNullException(nameof(requestBinServiceRequest));
			CloseBinServiceRequest =
				closeBinServiceRequest ?? throw new ArgumentNullException(nameof(closeBinServiceRequest));
			ClosePortServiceRequest =
				closePortServiceRequest ?? throw new ArgumentNullException(nameof(closePortServiceRequest));

			// Availability and capacity steps are copied from the current options before
			// subscribing; later option changes arrive through UserStateOnPropertyChanged.
			UpdateStateWithOptions();

			// Each subscription added here is removed again in Dispose.
			_userState.PropertyChanged += UserStateOnPropertyChanged;
			GetPortServiceRequest.OnSucceeded += GetPorts_OnSucceeded;
			GetPortStateServiceRequest.OnSucceeded += GetPortStateServiceRequest_OnSucceeded;
			RequestBinServiceRequest.OnSucceeded += RequestBinServiceRequest_OnSucceeded;
			CloseBinServiceRequest.OnSucceeded += CloseBinServiceRequest_OnSucceeded;
			ClosePortServiceRequest.OnSucceeded += ClosePortServiceRequest_OnSucceeded;
		}

		/// <summary>
		/// Wird aufgerufen, wenn der Zustand des AutoStore einmalig abgerufen werden soll, ohne
		/// dass eine permanente Aktualisierung des AutoStore gestartet wird
		/// </summary>
		public event Action? OnShowStateSelected;

		/// <summary>
		/// Wird aufgerufen, wenn der Port gewechselt werden soll
		/// </summary>
		public event Action<IList<AutoStorePort>>? OnShowPortChoice;

		/// <summary>
		/// Wird aufgerufen, wenn die Verwendung des AutoStore für den aktiven Prozess
		/// untersagt ist
		/// </summary>
		public event Action<string>? OnChangePortRestrictedByProcess;

		public IAutoStoreState AutoStoreState { get; }

		public IGetAllAutoStorePortServiceRequest GetPortServiceRequest { get; }

		public IGetAutoStorePortStateServiceRequest GetPortStateServiceRequest { get; }

		public IRequestAutoStoreBinServiceRequest RequestBinServiceRequest { get; }

		public ICloseAutoStoreBinServiceRequest CloseBinServiceRequest { get; }

		public ICloseAutoStorePortServiceRequest ClosePortServiceRequest { get; }

		public AutoStorePort? Port
		{
			get => AutoStoreState.Port;
			set
			{
				// A null port maps to id 0, and all four requests receive that id as well.
				var portId = value?.PortId ?? 0;
				GetPortStateServiceRequest.PortId = portId;
				RequestBinServiceRequest.PortId = portId;
				CloseBinServiceRequest.PortId = portId;
				ClosePortServiceRequest.PortId = portId;

				AutoStoreState.Port = value;

				// When remembering is on, clearing the port stores id 0, which StartProcess later
				// reads (below 1) as no remembered port.
				if (_settingsData.RememberAutoStorePort)
				{
					_settingsData.AutoStorePortId = portId;
				}

				// Clearing the port stops any pending delayed refresh; a real port gets its state
				// requested at once.
				if (value is null)
				{
					CancelTokenSource();
					return;
				}

				UpdateState();
			}
		}

		public IAutoStoreProcess? CurrentProcess
		{
			get => _currentProcess;
			set => Set(ref _currentProcess, value);
		}

		#region Eventhandling

		private void UserStateOnPropertyChanged(object? sender, PropertyChangedEventArgs e)
		{
			// Only a change of Options is relevant, since IsAvailable and ContentCapacitySteps are
			// derived from it.
			if (e.PropertyName.Equals(nameof(UserState.Options)))
			{
				UpdateStateWithOptions();
			}
		}

		private void UpdateStateWithOptions()
		{
			AutoStoreState.IsAvailable = _userState.Options?.IsAutoStoreAvailable ?? false;
			AutoStoreState.ContentCapacitySteps = _userState.Options?.AutoStoreContentCapacitySteps ?? 0;
		}

		private void GetPorts_OnSucceeded()
		{
			// Auto-selection happens only after StartProcess with remembering on. If no listed
			// port matches the stored id, or the list came from ChangePort, the whole list goes to
			// OnShowPortChoice. Assigning Port here also triggers UpdateState.
			if (_readPortFromSettings && _settingsData.RememberAutoStorePort)
			{
				var port = GetPortServiceRequest.ResultList.FirstOrDefault(p => p.PortId == _settingsData.AutoStorePortId);

				if (port != null)
				{
					Port = port;
					return;
				}
			}

			OnShowPortChoice?.Invoke(GetPortServiceRequest.ResultList);
		}

		private void GetPortStateServiceRequest_OnSucceeded()
		{
			SetPortState(GetPortStateServiceRequest.Result);
		}

		private void RequestBinServiceRequest_OnSucceeded()
		{
			SetPortState(RequestBinServiceRequest.Result);
		}

		private void CloseBinServiceRequest_OnSucceeded()
		{
			SetPortState(CloseBinServiceRequest.Result);
		}

		private void ClosePortServiceRequest_OnSucceeded()
		{
			SetPortState(ClosePortServiceRequest.Result);
		}

		/// <summary>
		/// All four success handlers end up here, so any fresh state restarts the countdown. For
		/// example, a CloseBin result 2 s into a 5 s wait cancels that wait, and the next refresh
		/// comes 5 s after the close.
		/// </summary>
		private void SetPortState(AutoStorePortState state)
		{
			AutoStoreState.PortState = state;
			UpdatePortStateAfterDelay(PortStateUpdateInterval);
		}

		#endregion

		#region Hilfsmethoden

		/// <summary>
		/// The new source is installed under the lock before the delay starts. After the delay the
		/// continuation returns if CancelTokenSource has nulled the source, if the current source
		/// is cancelled, if the port is cleared, or if a state request is already running. Only
		/// otherwise does it log and call UpdateState, whose success calls SetPortState and starts
		/// the next cycle.
		/// </summary>
		private void UpdatePortStateAfterDelay(int interval)
		{
			CancellationToken cancellationToken;
			lock (_lockObject)
			{
				_cancellationTokenSource?.Cancel();

				_cancellationTokenSource = new CancellationTokenSource();
				cancellationToken = _cancellationTokenSource.Token;
			}

			Task.Delay(interval, cancellationToken).ContinueWith(t =>
			{
				if (t.IsCanceled)
				{
					return;
				}

				lock (_lockObject)
				{
					if (_cancellationTokenSource is null)
					{
						return;
					}

					if (_cancellationTokenSource.IsCancellationRequested)
					{
						return;
					}
				}

				if (AutoStoreState.Port == null)
				{
					return;
				}

				// A refresh that is already in flight will schedule the next cycle through its own
				// success handler.
				if (GetPortStateServiceRequest.IsRefreshing)
				{
					return;
				}

				_logger.Log(nameof(AutoStoreDomain) + "." + nameof(UpdatePortStateAfterDelay));

				// UpdateState does nothing while the AutoStore is unavailable, so no success
				// follows and polling stops.
				UpdateState();
			}, cancellationToken, TaskContinuationOptions.NotOnCanceled, TaskScheduler.Current)
				  .FireAndForget(e =>
				  {
					  // Cancellations that surface as exceptions are expected when a newer
					  // schedule replaces this one, so only other exceptions are logged.
					  if (e is TaskCanceledException)
					  {
						  return;
					  }

					  _logger.Log(e, nameof(AutoStoreDomain) + "." + nameof(UpdatePortStateAfterDelay));
				  });
		}

		private void CancelTokenSource()
		{
			lock (_lockObject)
			{
				_cancellationTokenSource?.Cancel();
				// Setting the field to null makes a continuation that is already past its delay
				// return instead of refreshing.
				_cancellationTokenSource = null;
			}
		}

		#endregion

		#region Verarbeiten von Befehlen

		public void StartProcess(IAutoStoreProcess process)
		{
			if (!AutoStoreState.IsAvailable)
			{
				// does not start the process, if the AutoStore is not available, to encapsulate this logic at one place
				return;
			}

			CurrentProcess = process;
			// With remembering on but no stored id (below 1), the port is cleared and no port list
			// is requested, so OnShowPortChoice is not raised.
			if (_settingsData.RememberAutoStorePort && _settingsData.AutoStorePortId < 1)
			{
				Port = null;
				return;
			}

			_readPortFromSettings = true;
			GetPortServiceRequest.Refresh();
		}

		/// <summary>
		/// When remembering is on, Port is kept set and only the polling stops.
		/// </summary>
		public void StopProcess()
		{
			CurrentProcess = null;

			CancelTokenSource();

			if (!_settingsData.RememberAutoStorePort)
			{
				Port = null;
			}
		}

		public void ChangePort()
		{
			// The process can refuse a port change and supply a message for
			// OnChangePortRestrictedByProcess.
			if (!CurrentProcess!.ChangePortEnabled(out var msg))
			{
				OnChangePortRestrictedByProcess?.Invoke(msg);
				return;
			}

			// With the flag false, GetPorts_OnSucceeded always offers the list to the user rather
			// than reselecting the remembered port.
			_readPortFromSettings = false;
			GetPortServiceRequest.Refresh();
		}

		public void ShowState()
		{
			if (!AutoStoreState.IsAvailable)
			{
				return;
			}
			OnShowStateSelected?.Invoke();
		}

		public void UpdateState()
		{
			if (!AutoStoreState.IsAvailable)
			{
				return;
			}
			GetPortStateServiceRequest.Refresh();
		}

		public void RequestEmptyBin()
		{
			// Requests a bin with CloseCurrentBin set and purpose Einlagerung; the result arrives
			// through RequestBinServiceRequest_OnSucceeded.
			RequestBinServiceRequest.Options.CloseCurrentBin = true;
			RequestBinServiceRequest.Options.Purpose = AutoStoreRequestBinPurpose.Einlagerung;
			RequestBinServiceRequest.Refresh();
		}

		public void CloseBin(AutoStoreBinContent? content = null)
		{
			// Options are created when missing; existing Options are used as they are.
			if (CloseBinServiceRequest.Options is null)
			{
				CloseBinServiceRequest.Options = new AutoStoreCloseBinOptions();
			}

			// Content is overwritten on every call, so null clears any content from an earlier
			// call.
			CloseBinServiceRequest.Options.Content = content;
			CloseBinServiceRequest.Refresh();
		}

		public void ClosePort(AutoStoreBinContent? content = null)
		{
			if (ClosePortServiceRequest.Options is null)
			{
				ClosePortServiceRequest.Options = new AutoStoreCloseBinOptions();
			}

			ClosePortServiceRequest.Options.Content = content;
			ClosePortServiceRequest.Refresh();
		}

		public bool IsContentCodeMissing(Exception exception)
		{
			// True only for a ForbiddenContentException whose Index equals
			// ErrorContentCodeMissingIndex.
			return exception is ForbiddenContentException contentException &&
			       contentException.Index == ErrorContentCodeMissingIndex;
		}

		/// <summary>
		/// Termination is allowed when no port id is set, when the port mode is Geschlossen, or
		/// when the current process permits an open port; for example, an open port with no current
		/// process returns false.
		/// </summary>
		public bool CanTerminate()
		{
			if (AutoStoreState == null)
			{
				return true;
			}

			if (!AutoStoreState.HasPortId)
			{
				return true;
			}

			if (AutoStoreState.PortState?.Mode == AutoStorePortMode.Geschlossen)
			{
				return true;
			}

			if (CurrentProcess?.MayTerminateWithOpenPort() == true)
			{
				return true;
			}

			return false;
		}

		#endregion

		public void Dispose()
		{
			_userState.PropertyChanged -= UserStateOnPropertyChanged;
			GetPortServiceRequest.OnSucceeded -= GetPorts_OnSucceeded;
			GetPortStateServiceRequest.OnSucceeded -= GetPortStateServiceRequest_OnSucceeded;
			RequestBinServiceRequest.OnSucceeded -= RequestBinServiceRequest_OnSucceeded;
			CloseBinServiceRequest.OnSucceeded -= CloseBinServiceRequest_OnSucceeded;
			ClosePortServiceRequest.OnSucceeded -= ClosePortServiceRequest_OnSucceeded;
		}
	}
}
