// Stand-in for the host's CYLATRO.Infrastructure.Ioc (registrar, resolver and the static container).
using Microsoft.Extensions.DependencyInjection;

namespace CYLATRO.Infrastructure.Ioc;

/// <summary>The registrar a module configures; it is the container's service collection.</summary>
public interface ITypeRegistrar : IServiceCollection
{
}

/// <summary>A service collection that modules can be configured into.</summary>
public class TypeRegistrar : ServiceCollection, ITypeRegistrar
{
}

public interface IInstanceResolver
{
    T GetInstance<T>();

    bool TryGetInstance<T>(out T instance);
}

/// <summary>Resolves instances from a built service provider.</summary>
public class InstanceResolver : IInstanceResolver
{
    private readonly IServiceProvider _provider;

    public InstanceResolver(IServiceProvider provider)
    {
        _provider = provider;
    }

    public T GetInstance<T>() => _provider.GetRequiredService<T>();

    public bool TryGetInstance<T>(out T instance)
    {
        instance = _provider.GetService<T>();
        return instance != null;
    }
}

/// <summary>The process-wide container; the host sets it once its provider is built.</summary>
public static class DiContainer
{
    private static IInstanceResolver _instance;

    public static IInstanceResolver Instance => _instance ?? throw new InvalidOperationException("The container is not initialized.");

    public static void Initialize(IServiceProvider provider)
    {
        _instance = new InstanceResolver(provider);
    }
}

public static class ObjectExtensions
{
    /// <summary>Returns the process-wide container, for code that resolves its dependencies itself.</summary>
    public static IInstanceResolver GetDependencyResolver(this object source) => DiContainer.Instance;
}
