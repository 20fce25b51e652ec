/*
 * Forces garbage collections and uses reflection to find references and event subscriptions that
 * keep objects alive. CreateAndDestroy creates an object through a delegate and tracks it with a
 * weak reference. A background task holds the object until an event is set, then disposes it. A
 * full collection then leaves the weak reference alive only if something else still holds the
 * object. The reference and event scanners turn their findings into readable text lines.
 */
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using CYLATRO.MobileApp.Shared.Core.Utils;

namespace CYLATRO.MobileApp.Shared.Core.Memory;

/// <summary>
///     MemoryHelper to force garbage collection
/// </summary>
public static class MemoryHelper
{
    /// <summary>
    /// The table is keyed by the reset event, so each disposal task stays reachable only as long as
    /// its event is.
    /// </summary>
    private static readonly ConditionalWeakTable<ManualResetEvent, Task> DestroyTasks = new();
    /// <summary>
    ///     Forced Garbage-Collector. (Developper - Entwickler)
    /// </summary>
    public static void CollectGarbage()
    {
        GC.Collect();
        GC.WaitForPendingFinalizers();

        try
        {
            GC.WaitForFullGCComplete();
        }
        catch (NotImplementedException)
        {
            // Not available on every runtime
        }

        // Objects with finalizers survive the first collection, so this second pass reclaims those
        // whose finalizers have just run.
        GC.Collect();
    }

    /// <summary>
    ///     Gets a destroyable weak reference from the instance.
    /// </summary>
    /// <param name="creator">Func of instance creation.</param>
    /// <returns>The weak reference.</returns>
    public static Tuple<WeakReference, ManualResetEvent> GetDestroyableWeakReference(Func<object?> creator)
    {
        // The instance is created on the calling thread before the task starts.
        var instance = creator.Invoke();

        var result = new Tuple<WeakReference, ManualResetEvent>(new WeakReference(instance), new ManualResetEvent(false));

        var task = Task.Factory.StartNew(() =>
        {
            // The task blocks here until the event is set. Until then, the captured variable keeps
            // the instance alive.
            result.Item2.WaitOne();
            GC.KeepAlive(instance);
            (instance as IDisposable)?.Dispose();
            // Clearing the captured variable drops the last reference this helper holds.
            instance = null;
        });

        DestroyTasks.Add(result.Item2, task);

        return result;
    }

    /// <summary>
    ///     Gets a weak reference to an object which is created by the creator function, destroyed and garbage collected
    /// </summary>
    /// <param name="creator">Func to create the object.</param>
    /// <returns>Destroyed weak reference.</returns>
    public static WeakReference CreateAndDestroy(Func<object?> creator)
    {
        var (weakReference, destroyEvent) = GetDestroyableWeakReference(creator);

        // The task runs asynchronously, so it is awaited before the collection that follows.
        destroyEvent.Set();

        // Waiting for the task makes sure the dispose and the reference clearing finish before the
        // collection.
        if (DestroyTasks.TryGetValue(destroyEvent, out var destroyTask))
        {
            destroyTask.Wait();
        }

        CollectGarbage();

        return weakReference;
    }

    public static void RunWeak(Action action)
    {
        // The action runs inside the creator, so any objects it makes are out of scope before
        // CollectGarbage runs. The new object is what the weak reference points at.
        CreateAndDestroy(delegate
        {
            action.Invoke();
            return new object();
        });
    }

    /// <summary>
    /// Results are grouped by target first and then by object. Two targets and three objects give
    /// up to six scans.
    /// </summary>
    public static List<string> GetObjectsTargetsReferences(object[] objects, object[] targets)
    {
        var result = new List<string>();

        foreach (var target in targets)
        {
            result.AddRange(GetObjectsTargetReferences(objects, target));
        }

        return result;
    }

    public static List<string> GetObjectsTargetReferences(object[] objects, object target)
    {
        var result = new List<string>();

        foreach (var obj in objects)
        {
            result.AddRange(GetObjectTargetReferences(obj, target));
        }

        return result;
    }

    /// <summary>
    ///     Überprüft welche Properties und Fields auf das Target referenzieren.
    /// </summary>
    /// <param name="obj">Zu analysierendes Objekt.</param>
    /// <param name="target">Das potenziell referenzierte Objekt.</param>
    /// <returns>Liste der Properties und Fields der Instanz welche auf das Objekt referenzieren.</returns>
    public static List<string> GetObjectTargetReferences(object obj, object target)
    {
        var result = new List<string>();

        var type = obj.GetType();

        // Without DeclaredOnly, this returns the type's own fields plus inherited public and
        // protected fields, but not private fields of base classes.
        foreach (var fieldInfo in type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
        {
            var val = type.GetField(fieldInfo.Name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)?.GetValue(obj);
            GetObjectValueTargetReferences(obj, target, val, fieldInfo.Name, result);
        }

        foreach (var prop in type.GetProperties(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
        {
            // Indexers would need index arguments, and write-only properties cannot be read, so
            // both are skipped.
            if (!prop.CanRead || prop.GetIndexParameters().Length != 0)
            {
                continue;
            }

            // A getter that throws is ignored, so one failing property does not stop the scan of
            // the rest.
            try
            {
                var val = prop.GetValue(obj);
                GetObjectValueTargetReferences(obj, target, val, prop.Name, result);
            }
            catch (Exception)
            {
            }
        }

        return result;
    }

    private static void GetObjectValueTargetReferences(object obj, object target, object? value, string valueName, List<string> result)
    {
        if (value == null)
        {
            return;
        }

        // Uses reference comparison, because both operands are typed as object.
        if (value == target)
        {
            result.Add($"{obj}.{valueName} -> {target}");
        }

        if (value is not IEnumerable enumerable)
        {
            return;
        }

        var index = 0;

        // Any enumerable value is walked. If element 2 of a list field named Items is the target,
        // the line reads "obj.Items[2] -> target". The index counts every element, not just the
        // matches.
        foreach (var item in enumerable)
        {
            if (item == target)
            {
                result.Add($"{obj}.{valueName}[{index}] -> {target}");
            }

            index++;
        }
    }

    public static List<string> GetEventsFromObjects(object[] objects)
    {
        var analyzes = new List<string>();

        foreach (var obj in objects)
        {
            analyzes.AddRange(GetEventsFromObject(obj));
        }

        return analyzes;
    }

    public static List<string> GetEventsFromObject(object obj)
    {
        var analyzes = new List<string>();

        var type = obj.GetType();

        foreach (var eventInfo in type.GetEvents(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
        {
            // Field-like events keep their delegate in a field that has the event's name. Events
            // without such a field give null and are skipped.
            var val = (Delegate?)type.GetField(eventInfo.Name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)?.GetValue(obj);

            if (val != null && val.GetInvocationList().Length > 0)
            {
                // The count is the number of delegates in the invocation list. Target and Method
                // on a multicast delegate refer to its last entry, so only one subscriber is
                // named.
                analyzes.Add($"{obj}.{eventInfo.Name} hat noch {val.GetInvocationList().Length} Subscriber, u.a. {val.Target?.GetType().Name}.{val.Method.Name} ({val.Target})");
            }
        }

        return analyzes;
    }
}
