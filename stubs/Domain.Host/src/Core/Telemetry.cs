// Stand-in for the host's CYLATRO.Framework.Core.Telemetry.
using System.Diagnostics.Metrics;

namespace CYLATRO.Framework.Core.Telemetry;

/// <summary>Marks a handler argument whose values the host records with its traces.</summary>
[AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Method)]
public sealed class InstrumentAttribute : Attribute
{
}

public interface ITelemetryService
{
    Task InitializeAsync();
}

public interface IMeterRepository
{
    Meter GetMeter(string name);
}

/// <summary>Telemetry with no exporter: initializing does nothing.</summary>
public class TelemetryService : ITelemetryService
{
    public Task InitializeAsync() => Task.CompletedTask;
}

/// <summary>Hands out one System.Diagnostics meter per name.</summary>
public class MeterRepository : IMeterRepository, IDisposable
{
    private readonly Dictionary<string, Meter> _meters = new();

    public Meter GetMeter(string name)
    {
        lock (_meters)
        {
            if (!_meters.TryGetValue(name, out Meter meter))
            {
                meter = new Meter(name);
                _meters.Add(name, meter);
            }

            return meter;
        }
    }

    public void Dispose()
    {
        foreach (Meter meter in _meters.Values)
        {
            meter.Dispose();
        }
    }
}
