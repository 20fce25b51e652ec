using CYLATRO.MobileApp.Shared.Core.Utils;

namespace CYLATRO.MobileApp.Shared.Core.Memory;

/// <summary>
///     Speichert den aktuellen Tracking-Zustand.
/// </summary>
public class MemoryCheckpoint
{
    /// <summary>
    /// Keeps the collection itself, not a copy, so its live items are read only when a diff is
    /// made.
    /// </summary>
    public MemoryCheckpoint(WeakCollection<object> instances) => Instances = instances ?? throw new ArgumentNullException(nameof(instances));

    /// <summary>
    ///     Alle Instanzen die zu diesem Zeitpunkt getrackt wurden.
    /// </summary>
    /// <value>
    ///     The instances.
    /// </value>
    public WeakCollection<object> Instances { get; }
}
