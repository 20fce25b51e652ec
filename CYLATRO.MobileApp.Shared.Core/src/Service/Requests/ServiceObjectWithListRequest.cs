/*
 * Paged version of the object request, in which each page arrives as a single T. Subclasses
 * provide FetchObjectAsync(offset, limit), GetCountFromResult to count the items in a page, and
 * AppendObjectToResult to merge a page into Result. A refresh stores the first page as Result.
 * AppendAsync fetches the next page, merges it, advances Offset and raises
 * OnDidAppendItemsFromObject. Appending is gated the same way as in the list request, except that
 * the gate checks Result for null instead of a list count.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.MobileApp.Shared.Core.Utils;

namespace CYLATRO.MobileApp.Shared.Core.Service.Requests
{
	[ExcludeFromCodeCoverage]
	public abstract class ServiceObjectWithListRequest<T> : ServiceObjectRequest<T>, IServiceObjectWithListRequest<T>
	{
		private bool _isAppending;
		private bool _areThereMoreItemsToAppend;
		private int _offset;
		/// <summary>
		/// Limit starts at 0 and only subclasses can set it; while it is 0, every page counts as
		/// full.
		/// </summary>
		private int _limit;
		private bool _canAppendBeExecuted;
		private bool _isAppendEnabled;

		protected ServiceObjectWithListRequest(IServiceProvider serviceProvider)
			: base(serviceProvider) { }

		public event Action<bool> OnIsAppendingChanged;

		public event Action<T> OnDidAppendItemsFromObject;

		// Binding properties

		/// <summary>
		/// When false, should not even try to execute Append, CanAppendBeExecuted
		/// should always return false if IsAppendEnabled false.
		/// </summary>
		public bool IsAppendEnabled
		{
			get
			{
				lock (LockObject)
				{
					return _isAppendEnabled;
				}
			}
			protected set
			{
				lock (LockObject)
				{
					if (Set(ref _isAppendEnabled, value))
					{
						UpdateCanAppendBeExecuted();
					}
				}
			}
		}

		public bool AreThereMoreItemsToAppend
		{
			get
			{
				lock (LockObject)
				{
					return _areThereMoreItemsToAppend;
				}
			}
			protected set
			{
				lock (LockObject)
				{
					if (Set(ref _areThereMoreItemsToAppend, value))
					{
						UpdateCanAppendBeExecuted();
					}
				}
			}
		}

		public int Offset
		{
			get
			{
				lock (LockObject)
				{
					return _offset;
				}
			}
			protected set
			{
				lock (LockObject)
				{
					Set(ref _offset, value);
				}
			}
		}

		public int Limit
		{
			get
			{
				lock (LockObject)
				{
					return _limit;
				}
			}
			protected set
			{
				lock (LockObject)
				{
					Set(ref _limit, value);
				}
			}
		}

		public bool CanAppendBeExecuted
		{
			get
			{
				lock (LockObject)
				{
					return _canAppendBeExecuted;
				}
			}
			protected set
			{
				lock (LockObject)
				{
					Set(ref _canAppendBeExecuted, value);
				}
			}
		}

		public bool IsAppending
		{
			get
			{
				lock (LockObject)
				{
					return _isAppending;
				}
			}
			set
			{
				lock (LockObject)
				{
					if (Set(ref _isAppending, value))
					{
						UpdateCanAppendBeExecuted();
						OnIsAppendingChanged?.Invoke(value);
					}
				}
			}
		}

		// Overrides

		protected override async Task FetchDataAsync()
		{
			// This calls the (offset, limit) overload, so a refresh fetches the first page using
			// Offset and Limit.
			var responseObject = await FetchObjectAsync(Offset, Limit);

			// Unlike the append path, a null response here is stored as Result and passed to
			// GetCountFromResult unchecked.
			lock (LockObject)
			{
				Result = responseObject;
				AreThereMoreItemsToAppend = GetAreThereMoreItemsToAppend(responseObject);
			}
		}

		protected virtual bool GetAreThereMoreItemsToAppend(T resultObject)
		{
			lock (LockObject)
			{
				// With Limit 10, a page counting 10 items gives true and a page counting 9 gives
				// false.
				return GetCountFromResult(resultObject) >= Limit;
			}
		}

		protected virtual void UpdateCanAppendBeExecuted()
		{
			lock (LockObject)
			{
				if (!IsAppendEnabled)
				{
					CanAppendBeExecuted = false;
					return;
				}

				if (IsAppending)
				{
					CanAppendBeExecuted = false;
					return;
				}

				if (IsRefreshing)
				{
					CanAppendBeExecuted = false;
					return;
				}

				// A null Result means there is no first page to append to.
				if (Result == null)
				{
					CanAppendBeExecuted = false;
					return;
				}

				if (!AreThereMoreItemsToAppend)
				{
					CanAppendBeExecuted = false;
					return;
				}

				CanAppendBeExecuted = true;
			}
		}

		protected override void IsRefreshingChanged(bool value)
		{
			base.IsRefreshingChanged(value);
			UpdateCanAppendBeExecuted();
		}

		protected abstract int GetCountFromResult(T resultObject);

		protected abstract Task<T> FetchObjectAsync(int offset, int limit);

		protected abstract void AppendObjectToResult(T resultObject);

		private void HandleAppendException(Exception exception)
		{
			IsAppending = false;
			InvokeExceptionEvent(exception);
		}

		public void Append()
		{
			AppendAsync().FireAndForget(HandleAppendException);
		}

		public virtual async Task AppendAsync()
		{
			if (!CanAppendBeExecuted)
			{
				return;
			}

			// Cancel clears IsAppending, sets the status to Blank and replaces the token source,
			// so it must come before the flags are set.
			Cancel();

			RequestStatus = ServiceRequestStatus.Refreshing;

			IsAppending = true;

			var cts = CancellationTokenSource;

			try
			{
				// Offset is the start of the last page. With Limit 10, the first append asks for
				// (10, 10); a full reply moves Offset to 10, and the next append asks for (20,
				// 10).
				var responseObject = await FetchObjectAsync(Offset + Limit, Limit);

				if (responseObject == null)
				{
					AreThereMoreItemsToAppend = false;
				}
				else
				{
					lock (LockObject)
					{
						// Offset, merge, event and more-items flag are updated under one lock
						// hold, so event handlers run inside the lock.
						Offset += Math.Min(GetCountFromResult(responseObject), Limit);

						AppendObjectToResult(responseObject);

						// Handlers receive only the page just fetched, not the merged Result.
						OnDidAppendItemsFromObject?.Invoke(responseObject);

						AreThereMoreItemsToAppend = GetAreThereMoreItemsToAppend(responseObject);
					}
				}
			}
			catch (NotFoundException)
			{
				// NotFoundException only ends paging and still completes as Loaded with success.
				AreThereMoreItemsToAppend = false;
			}
			catch (OperationCanceledException e)
			{
				// A cancelled run returns without touching state, since the cancelling call
				// already reset it.
				if (cts.IsCancellationRequested)
				{
					return;
				}
				HandleAppendException(e);
				return;
			}
			catch (Exception exception)
			{
				HandleAppendException(exception);
				return;
			}

			RequestStatus = ServiceRequestStatus.Loaded;

			IsAppending = false;

			InvokeSuccessEvent();
		}

		public override async Task RefreshAsync()
		{
			// The base refresh calls FetchDataAsync, which reads Offset, so Offset must be reset
			// first.
			Offset = 0;

			AreThereMoreItemsToAppend = false;

			await base.RefreshAsync();
		}

		public override void Cancel()
		{
			lock (LockObject)
			{
				IsAppending = false;
			}

			base.Cancel();
		}
	}
}
