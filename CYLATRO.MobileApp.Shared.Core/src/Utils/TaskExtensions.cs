/*
 * Starts tasks without awaiting them. Each overload observes the task's exception and either drops
 * it or passes it to a delegate, handler or logger.
 */
using System;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core.Logging;

namespace CYLATRO.MobileApp.Shared.Core.Utils
{
#pragma warning disable S3168 // "async" methods should not return "void"
	public static class TaskExtensions
	{
		public static async void FireAndForget(this Task task)
		{
			try
			{
				await task;
			}
			catch (Exception)
			{
			}
		}

		public static async void FireAndForget(this Task task, Action<Exception> exceptionHandler)
		{
			try
			{
				await task;
			}
			catch (Exception e)
			{
				// An exception thrown by the handler escapes the async void method.
				exceptionHandler(e);
			}
		}

		public static async void FireAndForget(this Task task, IExceptionHandler exceptionHandler)
		{
			try
			{
				await task;
			}
			catch (Exception e)
			{
				// With a null handler, the exception is dropped silently.
				exceptionHandler?.HandleException(e);
			}
		}

		public static async void FireAndForget(this Task task, ILogger logger)
		{
			try
			{
				await task;
			}
			catch (Exception e)
			{
				logger?.Log(e, nameof(FireAndForget));
			}
		}
	}
#pragma warning restore S3168 // "async" methods should not return "void"
}
