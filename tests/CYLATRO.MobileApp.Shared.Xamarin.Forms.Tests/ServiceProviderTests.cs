/*
 * Exercises the service container and the domain-model factory built on it, using small nested
 * types as a dependency graph. Service needs IDependency, ServiceWithTwoConstructors has a
 * parameterless and a marked constructor, and DomainModel needs both. Every test builds a fresh
 * ServiceProvider, registers types or a factory, then resolves them. The checks are which calls
 * hand back the same object and which build a new one.
 */
using System;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Ioc;
using Xunit;

namespace CYLATRO.MobileApp.Shared.Xamarin.Forms.Tests
{
    public class ServiceProviderTests
    {
        public interface IDependency
        {
        }

        public class Dependency : IDependency
        {
        }

        public class Service
        {
            public Service(IDependency dependency)
            {
                Dependency = dependency;
            }

            public IDependency Dependency { get; }
        }

        public class ServiceWithTwoConstructors
        {
            public ServiceWithTwoConstructors()
            {
            }

            /// <summary>
            /// The test below asserts Dependency is set, which holds only if this marked
            /// constructor is chosen over the parameterless one.
            /// </summary>
            [PreferredConstructor]
            public ServiceWithTwoConstructors(IDependency dependency)
            {
                Dependency = dependency;
            }

            public IDependency Dependency { get; }
        }

        /// <summary>
        /// Takes one singleton and one plainly registered service, so the factory test can tell
        /// shared dependencies from newly built ones.
        /// </summary>
        public class DomainModel : IDomainModel
        {
            public DomainModel(IDependency dependency, Service service)
            {
                Dependency = dependency;
                Service = service;
            }

            public IDependency Dependency { get; }
            public Service Service { get; }
        }

        [Fact]
        public void SingletonIsCreatedOnceAndShared()
        {
            var provider = new ServiceProvider();
            provider.RegisterSingleton<IDependency, Dependency>();

            var first = provider.GetInstance<IDependency>();

            Assert.Same(first, provider.GetInstance<IDependency>());
            // For a singleton registration even the non-caching call returns the one instance.
            Assert.Same(first, provider.GetInstanceWithoutCaching<IDependency>());
        }

        [Fact]
        public void RegisteredTypeIsKeptForGetInstanceButBuiltAnewWithoutCaching()
        {
            var provider = new ServiceProvider();
            provider.Register<IDependency, Dependency>();

            var first = provider.GetInstance<IDependency>();

            // A plain type registration is cached as well by GetInstance; only
            // GetInstanceWithoutCaching builds a second object.
            Assert.Same(first, provider.GetInstance<IDependency>());
            Assert.NotSame(first, provider.GetInstanceWithoutCaching<IDependency>());
        }

        [Fact]
        public void FactoryRegistrationIsHonoured()
        {
            var provider = new ServiceProvider();
            var calls = 0;
            // The counter shows how often the container calls the lambda, unlike a type
            // registration whose GetInstance result is cached.
            provider.Register<IDependency>(() =>
            {
                calls++;
                return new Dependency();
            });

            provider.GetInstance<IDependency>();
            provider.GetInstance<IDependency>();

            // A factory is asked on every resolution.
            Assert.Equal(2, calls);
        }

        [Fact]
        public void ConstructorInjectionResolvesRegisteredServices()
        {
            var provider = new ServiceProvider();
            provider.RegisterSingleton<IDependency, Dependency>();
            provider.Register<Service>();

            var service = provider.GetInstance<Service>();

            // The injected argument is the registered singleton itself, not a newly built
            // Dependency.
            Assert.Same(provider.GetInstance<IDependency>(), service.Dependency);
        }

        [Fact]
        public void PreferredConstructorIsUsed()
        {
            var provider = new ServiceProvider();
            provider.RegisterSingleton<IDependency, Dependency>();
            provider.Register<ServiceWithTwoConstructors>();

            Assert.NotNull(provider.GetInstance<ServiceWithTwoConstructors>().Dependency);
        }

        [Fact]
        public void UnregisteredServiceIsNotFound()
        {
            var provider = new ServiceProvider();

            // On a missing registration the three lookups differ: IsRegistered gives false,
            // GetInstanceOrNull null, and GetInstance throws InvalidOperationException.
            Assert.False(provider.IsRegistered<IDependency>());
            Assert.Null(provider.GetInstanceOrNull<IDependency>());
            Assert.Throws<InvalidOperationException>(() => provider.GetInstance<IDependency>());
        }

        [Fact]
        public void DomainModelFactoryGetsSharedSingletonsAndNewServices()
        {
            var provider = new ServiceProvider();
            provider.RegisterSingleton<IDependency, Dependency>();
            provider.Register<Service>();
            // DomainModel itself is never registered; the factory only resolves its constructor
            // arguments from the provider.
            var factory = new DomainModelFactory(provider);

            var first = factory.CreateDomainModel<DomainModel>();
            var second = factory.CreateDomainModel<DomainModel>();

            // Both models share the singleton but get separate Service objects. Two GetInstance
            // calls would instead return one cached Service, as the registered-type test shows.
            Assert.Same(first.Dependency, second.Dependency);
            Assert.NotSame(first.Service, second.Service);
        }
    }
}
