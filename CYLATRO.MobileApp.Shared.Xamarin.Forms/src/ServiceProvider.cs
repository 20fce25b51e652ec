/*
 * Resolves services from a table of registrations keyed by type, all under one lock. A
 * registration holds either an implementation type or a factory, plus a singleton flag and a slot
 * for the created instance. An implementation type is built by reflection, with each constructor
 * parameter resolved through GetInstance. Resolve decides per call whether to use the slot: cached
 * lookups and singletons read and fill it, uncached lookups of non-singletons build a fresh
 * instance, and non-singleton factories bypass it. Constructor arguments are always resolved with
 * caching, even when the outer request is uncached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using CYLATRO.MobileApp.Shared.Core.Ioc;
using IServiceProvider = CYLATRO.MobileApp.Shared.Core.IServiceProvider;

namespace CYLATRO.MobileApp.Shared.Xamarin
{
    /// <summary>
    /// The app's IoC container, shared through Instance.
    /// Register: GetInstance creates the instance once and then returns it again,
    /// GetInstanceWithoutCaching builds a new one on every call; a factory is called on every
    /// resolution. RegisterSingleton: one instance for every kind of resolution.
    /// Registering a type again replaces the earlier registration.
    /// </summary>
    public class ServiceProvider : IServiceProvider
    {
        /// <summary>
        /// Keyed by the requested type, which is the interface for the two-type overloads. Each
        /// entry also holds its created instance, so replacing an entry drops that instance.
        /// </summary>
        private readonly Dictionary<Type, Registration> _registrations = new Dictionary<Type, Registration>();
        /// <summary>
        /// Guards the table and every instance slot. It is held for a whole resolution, including
        /// constructors and factories.
        /// </summary>
        private readonly object _lock = new object();

        public static ServiceProvider Instance { get; } = new ServiceProvider();

        public object GetInstance(Type serviceType)
        {
            // Cached and throwing: the first call builds and stores the instance, and later calls
            // return it.
            return Resolve(serviceType, true, true);
        }

        public TService GetInstance<TService>()
        {
            return (TService)GetInstance(typeof(TService));
        }

        public TService GetInstanceOrNull<TService>()
        {
            // Returns null for an unregistered type instead of throwing. A registered type
            // resolves with caching, as in GetInstance.
            return (TService)Resolve(typeof(TService), true, false);
        }

        public object GetInstanceWithoutCaching(Type serviceType)
        {
            // Uncached: a non-singleton is built anew on each call, but a singleton still returns
            // its one instance.
            return Resolve(serviceType, false, true);
        }

        public TService GetInstanceWithoutCaching<TService>()
        {
            return (TService)GetInstanceWithoutCaching(typeof(TService));
        }

        public object CreateInstance(Type type, params object[] args)
        {
            // Bypasses the registrations. Activator picks the constructor that matches args, and
            // nothing is injected or cached.
            return Activator.CreateInstance(type, args);
        }

        public void Register<TClass>() where TClass : class
        {
            Add(typeof(TClass), new Registration(typeof(TClass), null, false));
        }

        public void Register<TClass>(Func<TClass> factory) where TClass : class
        {
            if (factory == null)
            {
                throw new ArgumentNullException(nameof(factory));
            }

            // Without the singleton flag the factory is called on every resolution, cached or not.
            Add(typeof(TClass), new Registration(null, factory, false));
        }

        public void Register<TInterface, TClass>() where TInterface : class where TClass : class, TInterface
        {
            // Keyed only by TInterface, so resolving TClass itself needs a registration of its
            // own.
            Add(typeof(TInterface), new Registration(typeof(TClass), null, false));
        }

        public void RegisterSingleton<TClass>() where TClass : class
        {
            Add(typeof(TClass), new Registration(typeof(TClass), null, true));
        }

        public void RegisterSingleton<TClass>(Func<TClass> factory) where TClass : class
        {
            if (factory == null)
            {
                throw new ArgumentNullException(nameof(factory));
            }

            // The factory is called on the first resolution of any kind; later resolutions return
            // its stored result.
            Add(typeof(TClass), new Registration(null, factory, true));
        }

        public void RegisterSingleton<TInterface, TClass>() where TInterface : class where TClass : class, TInterface
        {
            Add(typeof(TInterface), new Registration(typeof(TClass), null, true));
        }

        public bool IsRegistered<T>()
        {
            lock (_lock)
            {
                // Checks only the exact type key, so a class registered under an interface is not
                // found by its class.
                return _registrations.ContainsKey(typeof(T));
            }
        }

        private void Add(Type serviceType, Registration registration)
        {
            lock (_lock)
            {
                // The new registration replaces the old one together with its created instance.
                _registrations[serviceType] = registration;
            }
        }

        private object Resolve(Type serviceType, bool useCache, bool throwIfNotRegistered)
        {
            if (serviceType == null)
            {
                throw new ArgumentNullException(nameof(serviceType));
            }

            // The lock is re-entrant, so factories and constructors may resolve further services.
            lock (_lock)
            {
                // A missing registration throws for GetInstance and GetInstanceWithoutCaching and
                // gives null for GetInstanceOrNull.
                if (!_registrations.TryGetValue(serviceType, out var registration))
                {
                    if (throwIfNotRegistered)
                    {
                        throw new InvalidOperationException($"Type not registered: {serviceType.FullName}");
                    }

                    return null;
                }

                // Non-singleton factories never read or write the instance slot.
                if (registration.Factory != null && !registration.IsSingleton)
                {
                    return registration.Factory();
                }

                // Example: after Register<A>(), GetInstance builds A and stores it.
                // GetInstanceWithoutCaching then builds a second A without storing it, and the
                // next GetInstance still returns the first A.
                if ((useCache || registration.IsSingleton) && registration.HasInstance)
                {
                    return registration.Instance;
                }

                // Only a singleton factory or a type to construct reaches this point.
                var instance = registration.Factory != null
                    ? registration.Factory()
                    : Construct(registration.ImplementationType);

                if (useCache || registration.IsSingleton)
                {
                    // HasInstance is set on its own, so a null from a singleton factory is kept
                    // too and the factory is not called again.
                    registration.Instance = instance;
                    registration.HasInstance = true;
                }

                return instance;
            }
        }

        private object Construct(Type implementationType)
        {
            var constructor = GetConstructor(implementationType);
            // Each parameter goes through GetInstance, so it is cached and an unregistered
            // parameter type throws, however the outer service was requested.
            var arguments = constructor.GetParameters()
                .Select(p => GetInstance(p.ParameterType))
                .ToArray();

            try
            {
                return constructor.Invoke(arguments);
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                // The constructor's own exception is passed on, not the reflection wrapper.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                // Never reached, because Throw always throws; it satisfies the rule that every
                // path must return or throw.
                throw;
            }
        }

        private static ConstructorInfo GetConstructor(Type implementationType)
        {
            // GetConstructors returns only public instance constructors.
            var constructors = implementationType.GetConstructors();

            // A single public constructor is used whether it carries the attribute or not.
            if (constructors.Length == 1)
            {
                return constructors[0];
            }

            if (constructors.Length == 0)
            {
                throw new InvalidOperationException($"No public constructor found in {implementationType.FullName}");
            }

            // With several constructors the one marked PreferredConstructor is used.
            var preferredConstructor = constructors.FirstOrDefault(c => c.GetCustomAttribute<PreferredConstructorAttribute>() != null);
            // If several constructors carry the attribute, the first one GetConstructors returns
            // is used.
            if (preferredConstructor == null)
            {
                throw new InvalidOperationException($"Multiple constructors found in {implementationType.FullName} but none marked with PreferredConstructor");
            }

            return preferredConstructor;
        }

        /// <summary>
        /// Holds one registration and its instance slot; Resolve writes the slot only while holding
        /// the lock.
        /// </summary>
        private sealed class Registration
        {
            public Registration(Type implementationType, Func<object> factory, bool isSingleton)
            {
                ImplementationType = implementationType;
                Factory = factory;
                IsSingleton = isSingleton;
            }

            public Type ImplementationType { get; }
            public Func<object> Factory { get; }
            public bool IsSingleton { get; }
            /// <summary>
            /// A separate flag, so that a stored null counts as created.
            /// </summary>
            public bool HasInstance { get; set; }
            public object Instance { get; set; }
        }
    }
}
