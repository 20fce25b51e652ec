/*
 * Shared request lifecycle: a status of Blank, Refreshing, Loaded or Error, a replaceable
 * cancellation token source, a lazily created request id, and events raised through the
 * main-thread dispatcher when one is registered. RefreshAsync cancels any running work, sets
 * Refreshing, awaits FetchDataAsync and then marks Loaded and raises success. Failures go through
 * HandleRefreshException, which clears the result and records the error. Each Cancel replaces the
 * token source, so a run that captured the previous one can tell it was superseded. Subclasses
 * share LockObject and override FetchDataAsync, ClearResult and the exception hooks.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.MobileApp.Shared.Core.Utils;

namespace CYLATRO.MobileApp.Shared.Core.Service.Requests
{
	public class ServiceRequest: ObservableObject, IServiceRequest
	{
		private CancellationTokenSource _cancellationTokenSource;
		private bool                    _isRefreshing;
		private ServiceRequestStatus    _requestStatus;
		private Exception               _exception;
		private Guid?                   _requestId;

		/// <summary>
		/// Subclasses lock on this same object; nested locking is allowed because C# lock is
		/// reentrant.
		/// </summary>
		protected object LockObject { get; } = new object();

		public event Action OnSucceeded;

		public event Action<Exception> OnThrewException;

		public event Action<bool> OnIsRefreshingChanged;

		/// <summary>
		/// The Guid is refreshed when a ServiceRequest is performed. All refreshes in progress are cancelled,
		/// so in the callbacks of that are encapsulated in a closure capturing a RequestId, you do not have to compare
		/// them with the actual ServiceRequestId.
		///
		/// A RequestId can be created and saved without performing the request, by calling the public 
		/// object's RequestId property. So that setting up the callbacks will get an equal Guid.
		/// </summary>
		public Guid RequestId
		{
			get
			{
				lock (LockObject)
				{
					if (!_requestId.HasValue)
					{
						// The id is created on first read and stays the same until ResetRequestId
						// clears it.
						_requestId = Guid.NewGuid();
					}
					return _requestId.Value;
				}
			}
		}

		public CancellationTokenSource CancellationTokenSource
		{
			get
			{
				lock (LockObject)
				{
					if (_cancellationTokenSource == null)
					{
						// The source is created lazily here, and Cancel always replaces it.
						_cancellationTokenSource = new CancellationTokenSource();
					}
					return _cancellationTokenSource;
				}
			}
			private set
			{
				lock (LockObject)
				{
					_cancellationTokenSource = value;
				}
			}
		}

		public bool IsRefreshing
		{
			get
			{
				lock (LockObject)
				{
					return _isRefreshing;
				}
			}
			private set
			{
				bool isRefreshingChanged = false;
				lock (LockObject)
				{
					isRefreshingChanged = Set(ref _isRefreshing, value);
				}
				// The hook runs after this setter's own lock is released. The RequestStatus setter
				// holds the lock when it assigns IsRefreshing, so in that case the hook still runs
				// under the lock.
				if (isRefreshingChanged)
				{
					IsRefreshingChanged(value);
				}
			}
		}

		public ServiceRequestStatus RequestStatus
		{
			get
			{
				lock (LockObject)
				{
					return _requestStatus;
				}
			}
			protected set
			{
				lock (LockObject)
				{
					Set(ref _requestStatus, value);
					// IsRefreshing is derived from the status and is true only for Refreshing.
					IsRefreshing = value == ServiceRequestStatus.Refreshing;
					if (value != ServiceRequestStatus.Error)
					{
						// Any status other than Error clears Exception. That is why
						// SetAndInvokeException sets the status before assigning the exception.
						Exception = null;
					}
				}
			}
		}

		public Exception Exception
		{
			get
			{
				lock (LockObject)
				{
					return _exception;
				}
			}
			protected set
			{
				lock (LockObject)
				{
					Set(ref _exception, value);
				}
			}
		}

		protected IServiceProvider ServiceProvider { get; }

		public ServiceRequest(IServiceProvider serviceProvider)
		{
			ServiceProvider = serviceProvider ?? throw new ArgumentNullException(nameof(serviceProvider));
		}

		protected TService GetService<TService>()
		{
			return ServiceProvider.GetInstance<TService>();
		}

		protected virtual void HandleRefreshException(Exception e)
		{
			// ClearResult sets the status to Blank first; SetAndInvokeException then moves it to
			// Error.
			ClearResult();
			SetAndInvokeException(e);
		}

		protected virtual void SetAndInvokeException(Exception e)
		{
			RequestStatus = ServiceRequestStatus.Error;
			Exception = e;
			InvokeExceptionEvent(e);
		}

		protected virtual Task FetchDataAsync()
		{
			return Task.CompletedTask;
		}

		protected virtual void ClearResult()
		{
			RequestStatus = ServiceRequestStatus.Blank;
		}

		protected void InvokeExceptionEvent(Exception e)
		{
			// When no dispatcher is registered, the event is not raised at all.
			ServiceProvider
				.GetInstanceOrNull<IMainThreadDispatcher>()?
				.Invoke(() => OnThrewException?.Invoke(e));
		}

		protected void InvokeSuccessEvent()
		{
			ServiceProvider
				.GetInstanceOrNull<IMainThreadDispatcher>()?
				.Invoke(() => OnSucceeded?.Invoke());
		}

		protected void ParameterChanged()
		{
			Reset();
		}

		protected virtual void IsRefreshingChanged(bool value)
		{
			ServiceProvider
				.GetInstanceOrNull<IMainThreadDispatcher>()?
				.Invoke(() => OnIsRefreshingChanged?.Invoke(value));
		}

		private void ResetRequestId()
		{
			lock (LockObject)
			{
				_requestId = null;
			}
		}

		public void Refresh()
		{
			// RefreshAsync handles the exceptions of FetchDataAsync itself; this handler gets only
			// exceptions that escape it, and it also drops the request id.
			RefreshAsync().FireAndForget(
				(e) =>
				{
					HandleRefreshException(e);
					ResetRequestId();
				});
		}

		public virtual async Task RefreshAsync()
		{
			// Cancel stops any running refresh and installs a fresh token source, which is
			// captured just below.
			Cancel();

			RequestStatus = ServiceRequestStatus.Refreshing;

			var cts = CancellationTokenSource;

			try
			{
				await FetchDataAsync();
			}
			catch (OperationCanceledException exception)
			{
				// A cancelled token means a later Cancel or refresh owns the state, so this run
				// leaves everything as it is.
				if (cts.IsCancellationRequested)
				{
					return;
				}
				HandleRefreshException(exception);
				return;
			}
			catch (Exception e)
			{
				HandleRefreshException(e);
				return;
			}

			// A fetch that finished after being cancelled is not marked Loaded and raises no
			// success.
			if (cts.IsCancellationRequested)
			{
				return;
			}

			// Only a successful refresh drops the id, so the next read of RequestId creates a new
			// Guid.
			ResetRequestId();

			RequestStatus = ServiceRequestStatus.Loaded;

			InvokeSuccessEvent();
		}

		public void RefreshIfBlank()
		{
			// Cancel sets the status to Blank, so a cancelled request refreshes again here, while
			// Loaded, Error and Refreshing are left alone.
			if (RequestStatus != ServiceRequestStatus.Blank)
			{
				return;
			}
			Refresh();
		}

		public void CancelIfRefreshing()
		{
			if (RequestStatus != ServiceRequestStatus.Refreshing)
			{
				return;
			}
			Cancel();
		}

		public void Reset()
		{
			lock (LockObject)
			{
				// Cancel, clear and id reset happen in one lock hold, so no reader sees a
				// half-reset request.
				Cancel();
				ClearResult();
				ResetRequestId();
			}
		}

		public virtual void Cancel()
		{
			lock (LockObject)
			{
				// Blank also makes IsRefreshing false before the old token is cancelled.
				RequestStatus = ServiceRequestStatus.Blank;
				_cancellationTokenSource?.Cancel();
				// A new source is made on each call, so a token captured earlier stays cancelled
				// and marks its run as stale.
				_cancellationTokenSource = new CancellationTokenSource();
			}
		}
	}
}
