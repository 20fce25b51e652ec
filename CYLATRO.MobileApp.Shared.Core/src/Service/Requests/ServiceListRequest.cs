/*
 * Paged list request built on ServiceRequest: a refresh loads the first page into ResultList, and
 * each append fetches the next page and adds it. Subclasses supply pages through
 * FetchListAsync(offset, limit); the base version returns null, which both callers treat as
 * nothing fetched. Offset, Limit and AreThereMoreItemsToAppend track paging. CanAppendBeExecuted
 * is recomputed whenever append enablement, appending, refreshing or the more-items flag changes.
 * Every piece of state is read and written under the shared LockObject, and nesting is allowed
 * because C# lock is reentrant.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.MobileApp.Shared.Core.Utils;

namespace CYLATRO.MobileApp.Shared.Core.Service.Requests
{
    public class ServiceListRequest<T> : ServiceRequest, IServiceListRequest<T>
    {
        private readonly ObservableRangeCollection<T> _resultList;
        private T _selectedItem;
        private bool _isAppending;
        private bool _areThereMoreItemsToAppend;
        private int _offset;
        /// <summary>
        /// Limit starts at 0 and only subclasses can set it. While it is 0, every list counts as a
        /// full page, because any count is &gt;= 0.
        /// </summary>
        private int _limit;
        private bool _canAppendBeExecuted;
        /// <summary>
        /// Appending stays disabled until a subclass sets IsAppendEnabled to true.
        /// </summary>
        private bool _isAppendEnabled;

        public ServiceListRequest(IServiceProvider serviceProvider)
			: base(serviceProvider)
		{
			_resultList = new ObservableRangeCollection<T>();
		}

        public event Action<bool> OnIsAppendingChanged;

        public event Action<T> OnSelectedItemChanged;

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
					// Set returns true only on a real change, so CanAppendBeExecuted is recomputed
					// only then.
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
						// The event is raised while LockObject is held, so handlers run
						// synchronously inside the lock.
						OnIsAppendingChanged?.Invoke(value);
					}
				}
			}
        }

        public ObservableRangeCollection<T> ResultList
        {
            get
			{
				lock (LockObject)
				{
					return _resultList;
				}
			}
        }

        public T SelectedItem
        {
            get
			{
				lock (LockObject)
				{
					return _selectedItem;
				}
			}
            set
			{
				lock (LockObject)
				{
					if (Set(ref _selectedItem, value))
					{
						OnSelectedItemChanged?.Invoke(value);
					}
				}
			}
        }

        protected virtual async Task FetchListAsyncAndHandleAppendResultAsync()
        {
            // Offset marks the start of the last page, so the next page begins at Offset + Limit.
            // With Limit 20, a refresh at 0 returning 20 items leads to an append of (20, 20);
            // after that append Offset becomes 20, and the next append asks for (40, 20).
            var list = await FetchListAsync(Offset + Limit, Limit);

			if (list == null)
			{
				// A null page ends paging. AppendAsync still goes on to mark the request Loaded
				// and raise success.
				AreThereMoreItemsToAppend = false;
				return;
			}

			lock (LockObject)
			{
				// Math.Min keeps Offset from growing past one page when the provider returns more
				// than Limit items.
				Offset += Math.Min(GetListCount(list), Limit);
				AppendListToResult(list);
				AreThereMoreItemsToAppend = GetAreThereMoreItemsToAppend(list);
			}
        }

        protected override async Task FetchDataAsync()
		{
            // RefreshAsync resets Offset to 0 before this runs, so a refresh always fetches the
            // first page.
            var list = await FetchListAsync(Offset, Limit);
			if (list == null)
			{
				// A null list leaves the current ResultList untouched, and the more-items flag
				// stays false as RefreshAsync set it.
				return;
			}

			lock (LockObject)
			{
				// The whole collection is replaced, so a refresh discards every page appended
				// before.
				ResultList.ReplaceRange(list, true);
				AreThereMoreItemsToAppend = GetAreThereMoreItemsToAppend(list);
			}
		}

		protected virtual Task<List<T>> FetchListAsync(int offset, int limit)
        {
            return Task.FromResult<List<T>>(null);
        }

        protected bool GetAreThereMoreItemsToAppend(List<T> list)
        {
            // Only a full page suggests more items. With Limit 20, a page of 20 gives true and a
            // page of 19 gives false.
            return GetListCount(list) >= Limit;
        }

        protected virtual int GetListCount(List<T> list)
        {
	        lock (LockObject)
			{
				return list.Count;
			}
		}

        protected virtual void AppendListToResult(List<T> list)
        {
			lock (LockObject)
			{
				ResultList.AddRange(list, NotifyCollectionChangedAction.Add);
			}
		}

		protected override void ClearResult()
		{
			lock (LockObject)
			{
				SelectedItem = default(T);
				ResultList?.Clear();
				UpdateCanAppendBeExecuted();
			}
			// The base then sets RequestStatus to Blank.
			base.ClearResult();
		}

        protected override void IsRefreshingChanged(bool value)
		{
			base.IsRefreshingChanged(value);
			// Refreshing is one of the append gates, so each change of it re-evaluates
			// CanAppendBeExecuted.
			UpdateCanAppendBeExecuted();
		}

        protected virtual void UpdateCanAppendBeExecuted()
        {
            lock (LockObject)
			{
				// The first gate that fails sets false. Append is allowed only when it is enabled,
				// no append or refresh is running, results exist and more items are expected.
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
				// With an empty result there is no first page to continue from.
				if (ResultList.Count == 0)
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

        private void HandleAppendException(Exception exception)
		{
			IsAppending = false;
			InvokeExceptionEvent(exception);
		}

		public void Append()
		{
			// Exceptions that escape AppendAsync reset IsAppending and raise OnThrewException.
			AppendAsync().FireAndForget(HandleAppendException);
		}

        public virtual async Task AppendAsync()
        {
            if (!CanAppendBeExecuted)
            {
                return;
            }

            // Cancel sets IsAppending to false, so it must run before IsAppending is set to true.
            Cancel();

            // Setting Refreshing also makes IsRefreshing true, which blocks further appends.
            RequestStatus = ServiceRequestStatus.Refreshing;

			IsAppending = true;

            // Cancel replaces the token source, so the instance captured here shows whether this
            // run was cancelled later.
            var cts = CancellationTokenSource;

			try
			{
				await FetchListAsyncAndHandleAppendResultAsync();
			}
			catch (NotFoundException)
			{
				// NotFoundException only ends paging; the request still falls through to Loaded
				// and the success event.
				AreThereMoreItemsToAppend = false;
			}
			catch (OperationCanceledException exception)
			{
				// If this run's token was cancelled, whoever cancelled it now owns the state, so
				// the run returns silently.
				if (cts.IsCancellationRequested)
				{
					return;
				}
				HandleAppendException(exception);
				return;
			}
			catch (Exception e)
			{
				HandleAppendException(e);
				return;
			}

			RequestStatus = ServiceRequestStatus.Loaded;
			IsAppending = false;

			InvokeSuccessEvent();
		}

        public override async Task RefreshAsync()
        {
            // Selection and paging are reset before the base refresh. The false more-items flag
            // keeps appends blocked until the first page arrives.
            SelectedItem = default(T);

            Offset = 0;

            AreThereMoreItemsToAppend = false;

            await base.RefreshAsync();
        }

        public override void Cancel()
        {
			lock (LockObject)
			{
				// IsAppending is cleared before the base cancels the token and sets the status to
				// Blank.
				IsAppending = false;
			}

			base.Cancel();
        }
    }
}
