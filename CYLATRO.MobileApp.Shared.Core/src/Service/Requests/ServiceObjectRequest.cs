/*
 * Single-object request: a refresh stores the value of FetchObjectAsync in Result, and the base
 * hook returns default(T). A ForbiddenContentException that carries a T which passes
 * IsForbiddenContentResultValid becomes an error state that still exposes that content as Result.
 */
using System;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;

namespace CYLATRO.MobileApp.Shared.Core.Service.Requests
{
	public class ServiceObjectRequest<T>: ServiceRequest, IServiceObjectRequest<T>
	{
		private T _result;

		public ServiceObjectRequest(IServiceProvider serviceProvider)
			: base(serviceProvider) { }

		public T Result
		{
			get
			{
				lock (LockObject)
				{
					return _result;
				}
			}
			set
			{
				lock (LockObject)
				{
					Set(ref _result, value);
				}
			}
		}

		protected override async Task FetchDataAsync()
		{
			Result = await FetchObjectAsync();
		}

		protected virtual Task<T> FetchObjectAsync()
		{
			return Task.FromResult(default(T));
		}

		protected override void ClearResult()
		{
			lock (LockObject)
			{
				Result = default(T);
			}

			base.ClearResult();
		}

		protected override void HandleRefreshException(Exception e)
		{
			// In this case ClearResult is skipped. Status is set to Error and the exception event
			// is raised first, then Result is assigned so the content survives, and success is
			// raised as well.
			if (e is ForbiddenContentException forbiddenContentException && 
			    forbiddenContentException.Content is T forbiddenContentResult && 
			    IsForbiddenContentResultValid(forbiddenContentResult))
			{
				SetAndInvokeException(e);
				Result = forbiddenContentResult;
				InvokeSuccessEvent();
				return;
			}

			base.HandleRefreshException(e);
		}

		protected virtual bool IsForbiddenContentResultValid(T content)
		{
			return true;
		}
	}
}
