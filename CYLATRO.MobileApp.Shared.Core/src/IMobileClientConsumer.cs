/*
 * Lets a consuming app supply its service provider, register its services and register its pages.
 */
namespace CYLATRO.MobileApp.Shared.Core
{
    public interface IMobileClientConsumer
    {
        IServiceProvider GetServiceProvider();

        void RegisterServices();

        void RegisterPages(IPageMapper pageMapper);
    }
}
