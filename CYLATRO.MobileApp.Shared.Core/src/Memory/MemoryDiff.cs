using CYLATRO.MobileApp.Shared.Core.Utils;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;

namespace CYLATRO.MobileApp.Shared.Core.Memory;

/// <summary>
///     Bildet den Differenz zwischen zwei <see cref="MemoryCheckpoint" />s.
/// </summary>
public class MemoryDiff
{
    /// <summary>
    ///     Initializes a new instance of the <see cref="MemoryDiff" /> class.
    /// </summary>
    /// <param name="current">The current.</param>
    /// <param name="before">The before.</param>
    public MemoryDiff(WeakCollection<object> current, WeakCollection<object> before)
    {
        // Reading only the live items leaves out objects that have already been collected.
        var lCurrent = current.GetLiveItems();
        var lbefore = before.GetLiveItems();

        var newObj = new List<object>();

        foreach (var t in lCurrent)
        {
            // Uses the objects' own equality; with large lists this lookup is quadratic.
            if (!lbefore.Contains(t))
            {
                newObj.Add(t);
            }
        }

        NewObjects = newObj;
        AllObjects = lCurrent;
        // Looks for fields and properties of any live object that point to a new object.
        PendingReferences = MemoryHelper.GetObjectsTargetsReferences(lCurrent.ToArray(), newObj.ToArray());
        PendingEvents = MemoryHelper.GetEventsFromObjects(newObj.ToArray());
        // Does not force a collection, so the figure may include garbage still waiting to be
        // freed.
        CSharpTotalMemory = GC.GetTotalMemory(false);
    }

    /// <summary>
    ///     Alle neuen Objekte.
    /// </summary>
    /// <value>
    ///     The new objects.
    /// </value>
    public List<object> NewObjects { get; }

    /// <summary>
    ///     Alle Objekte.
    /// </summary>
    /// <value>
    ///     All objects.
    /// </value>
    public List<object> AllObjects { get; }

    /// <summary>
    ///     Alle neuen Objekte welchen noch referenzert werden.
    /// </summary>
    /// <value>
    ///     The pending references.
    /// </value>
    public List<string> PendingReferences { get; }

    /// <summary>
    ///     Alle neuen Objekte welchen noch Events subscriben sind.
    /// </summary>
    /// <value>
    ///     The pending events.
    /// </value>
    public List<string> PendingEvents { get; }

    /// <summary>
    ///     Gets the c sharp total memory.
    /// </summary>
    /// <value>
    ///     The c sharp total memory.
    /// </value>
    public long CSharpTotalMemory { get; }

    /// <summary>
    ///     Gibt alle neuen Seiten zurück.
    /// </summary>
    /// <returns></returns>
    public List<BaseViewModel> GetNewPageViewModels() => NewObjects.Where(i => i is IViewModelContainer).Select(vmc => (vmc as IViewModelContainer)?.CoreViewModel).ToList();
}
