// Stand-in for the host's feature-flag registry (CYLATRO.Wawi.FeatureFlags).
namespace CYLATRO.Wawi.FeatureFlags.Core.Contracts.ApplicationsServices;

/// <summary>A named feature switch and the state it has until the host changes it.</summary>
public sealed class FeatureFlag
{
    public FeatureFlag(string name, bool activatedByDefault = false)
    {
        Name = name;
        ActivatedByDefault = activatedByDefault;
    }

    public string Name { get; }

    public bool ActivatedByDefault { get; }

    public override string ToString() => Name;
}

public interface IFeatureFlagRegistrator
{
    IFeatureFlagRegistrator Register(FeatureFlag featureFlag);
}

public interface IFeatureFlagService
{
    bool IsFeatureActivated(FeatureFlag featureFlag);
}

/// <summary>
/// Modules register their flags; a registered flag has its default state until the host sets it, and an
/// unregistered flag is never active.
/// </summary>
public class FeatureFlagRegistry : IFeatureFlagRegistrator, IFeatureFlagService
{
    private readonly Dictionary<string, bool> _flags = new();

    public IFeatureFlagRegistrator Register(FeatureFlag featureFlag)
    {
        lock (_flags)
        {
            _flags.TryAdd(featureFlag.Name, featureFlag.ActivatedByDefault);
        }

        return this;
    }

    public void SetActivated(FeatureFlag featureFlag, bool activated)
    {
        lock (_flags)
        {
            if (!_flags.ContainsKey(featureFlag.Name))
            {
                throw new InvalidOperationException($"Feature flag '{featureFlag.Name}' is not registered.");
            }

            _flags[featureFlag.Name] = activated;
        }
    }

    public bool IsRegistered(FeatureFlag featureFlag)
    {
        lock (_flags)
        {
            return _flags.ContainsKey(featureFlag.Name);
        }
    }

    public bool IsFeatureActivated(FeatureFlag featureFlag)
    {
        lock (_flags)
        {
            return _flags.TryGetValue(featureFlag.Name, out bool activated) && activated;
        }
    }
}
