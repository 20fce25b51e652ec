/*
 * Runs async operations one at a time. A single-slot semaphore makes each generator start only
 * after the previous operation's task completes.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CYLATRO.MobileApp.Shared.Core.Utils
{
	/// <summary>
	/// Helper class for ensuring that async actions are actually awaited before
	/// the next task can start.
	/// </summary>
	public class TaskQueue
    {
        readonly SemaphoreSlim _semaphore;

        public TaskQueue()
        {
            // One slot means a generator that enqueues on the same queue and awaits it will wait
            // forever.
            _semaphore = new SemaphoreSlim(1);
        }

        public async Task<T> EnqueueAsync<T>(Func<Task<T>> taskGenerator)
        {
            await _semaphore.WaitAsync();
            try
            {
                // The generator is invoked only after the slot is held, so its work cannot overlap
                // another queued operation.
                return await taskGenerator();
            }
            finally
            {
                // Releasing in finally keeps the queue moving when an operation throws; the
                // exception still reaches this caller.
                _semaphore.Release();
            }
        }

        public async Task EnqueueAsync(Func<Task> taskGenerator)
        {
            await _semaphore.WaitAsync();
            try
            {
                await taskGenerator();
            }
            finally
            {
                _semaphore.Release();
            }
        }
    }
}
