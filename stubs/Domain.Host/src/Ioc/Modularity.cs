// Stand-in for the host's CYLATRO.Infrastructure.Modularity module base.
using CYLATRO.Infrastructure.Ioc;

namespace CYLATRO.Infrastructure.Modularity;

/// <summary>
/// A module the host loads: Configure registers its services before the container is built, Startup
/// runs once the container can resolve instances.
/// </summary>
public abstract class CoreModuleBase
{
    public abstract void Configure(ITypeRegistrar serviceCollection);

    public virtual void Startup(IInstanceResolver instanceResolver)
    {
    }
}
