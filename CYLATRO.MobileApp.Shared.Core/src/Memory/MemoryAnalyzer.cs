using CYLATRO.MobileApp.Shared.Core.Utils;

namespace CYLATRO.MobileApp.Shared.Core.Memory;

/// <summary>
///     Analysiert den aktuellen Speicherverbrauch.
///     Ist kein Singleton, damit verschiedene Instanzen der App
///     (z. B. bei eingeloggten Benutzern, noch nicht abgeschlossenen Navigationen)
///     separat gemessen werden können.
/// </summary>
public class MemoryAnalyzer
{
    /// <summary>
    /// Called again for each checkpoint and diff, so every snapshot reflects the instances tracked
    /// at that moment.
    /// </summary>
    private readonly Func<WeakCollection<object>> _instanceProvider;

    /// <inheritdoc />
    public MemoryAnalyzer(Func<WeakCollection<object>> instanceProvider) => _instanceProvider = instanceProvider ?? throw new ArgumentNullException(nameof(instanceProvider));

    /// <summary>
    ///     Nimmt ein MemoryCheckpoint auf.
    /// </summary>
    /// <returns></returns>
    public MemoryCheckpoint GetCheckpoint()
    {
        // Collecting first keeps objects that are already unreachable out of the checkpoint.
        MemoryHelper.CollectGarbage();

        return new MemoryCheckpoint(_instanceProvider.Invoke());
    }

    public MemoryDiff GetDifference(MemoryCheckpoint checkpoint)
    {
        MemoryHelper.CollectGarbage();

        // Compares what is alive now with what was alive at the checkpoint, after a fresh
        // collection.
        return new MemoryDiff(_instanceProvider.Invoke(), checkpoint.Instances);
    }
}
