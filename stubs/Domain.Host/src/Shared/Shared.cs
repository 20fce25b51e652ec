// Stand-in for the host's CYLATRO.Shared helpers (guards, collection helpers, Maybe, disposable base, threading).
using System.Collections.ObjectModel;

namespace CYLATRO.Shared
{
    public static class EnvironmentHelper
    {
        public static string LocalOrRemoteMachineName => Environment.MachineName;
    }
}

namespace CYLATRO.Shared.Extensions
{
    public static class CodeGuard
    {
        public static void ArgumentNotNull(object argument, string argumentName = null)
        {
            if (argument == null)
            {
                throw new ArgumentNullException(argumentName);
            }
        }

        public static void ArgumentItemsNotNull<T>(IEnumerable<T> argument, string argumentName = null)
        {
            if (argument.Any(item => item == null))
            {
                throw new ArgumentException("The collection contains null items.", argumentName);
            }
        }
    }

    public static class GuardExtensions
    {
        public static void ArgumentNotNull<T>(this T argument, string argumentName)
        {
            CodeGuard.ArgumentNotNull(argument, argumentName);
        }

        public static void ArgumentPositive(this int argument, string argumentName)
        {
            if (argument <= 0)
            {
                throw new ArgumentOutOfRangeException(argumentName, argument, "The value must be positive.");
            }
        }
    }

    public static class CollectionExtensions
    {
        public static T[] YieldToArray<T>(this T item) => new[] { item };

        public static void AddRange<T>(this IList<T> list, IEnumerable<T> items)
        {
            foreach (T item in items)
            {
                list.Add(item);
            }
        }

        public static IReadOnlyCollection<T> ToReadOnly<T>(this IEnumerable<T> items) => new ReadOnlyCollection<T>(items.ToList());
    }
}

namespace CYLATRO.Shared.Patterns.Maybe
{
    /// <summary>A value that may be absent; the default is no value.</summary>
    public readonly struct May<T>
    {
        private readonly T _value;

        public May(T value)
        {
            _value = value;
            HasValue = value != null;
        }

        public static May<T> NoValue => default;

        public bool HasValue { get; }

        public T ForceGetValue() => HasValue ? _value : throw new InvalidOperationException("The value is absent.");

        public T Else(T fallback) => HasValue ? _value : fallback;
    }

    public static class May
    {
        public static T Else<T>(May<T> maybe, T fallback) => maybe.Else(fallback);
    }
}

namespace CYLATRO.Shared.Patterns.Disposable
{
    public abstract class DisposableBase : IDisposable
    {
        private bool _disposed;

        public void Dispose()
        {
            if (_disposed)
            {
                return;
            }

            _disposed = true;
            DisposeManaged();
            GC.SuppressFinalize(this);
        }

        protected virtual void DisposeManaged()
        {
        }
    }
}

namespace CYLATRO.Shared.Threading
{
    public static class TaskExtensions
    {
        public static void RunSync(this Task task) => task.GetAwaiter().GetResult();

        public static T RunSync<T>(this Task<T> task) => task.GetAwaiter().GetResult();
    }
}

namespace CYLATRO.Framework.Core.Tools.Linq
{
    public static class ListExtensions
    {
        /// <summary>Removes each given item once, by the list's equality.</summary>
        public static void RemoveAll<T>(this List<T> list, IEnumerable<T> items)
        {
            foreach (T item in items.ToList())
            {
                list.Remove(item);
            }
        }
    }
}
