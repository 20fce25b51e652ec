using System;

namespace CYLATRO.MobileApp.Shared.Core.Ioc
{
    /// <summary>
    /// Small IoC container with optional keys and lazy or immediate creation.
    /// </summary>
    public interface ISimpleIoc
    {
        /// <summary>
        /// True only once an instance has been created, not just registered.
        /// </summary>
        bool ContainsCreated<TClass>();

        bool ContainsCreated<TClass>(string key);

        bool IsRegistered<T>();

        bool IsRegistered<T>(string key);

        /// <summary>
        /// Registers a class in the IoC container.
        /// </summary>
        /// <typeparam name="TInterface">The type to register.</typeparam>
        void Register<TInterface, TClass>() where TInterface : class where TClass : class, TInterface;

        /// <summary>
        /// createInstanceImmediately true creates the instance during registration instead of on
        /// first use.
        /// </summary>
        void Register<TInterface, TClass>(bool createInstanceImmediately) where TInterface : class where TClass : class, TInterface;

        /// <summary>
        /// Registers a class in the IoC container.
        /// </summary>
        /// <typeparam name="TClass">The type to register.</typeparam>
        void Register<TClass>() where TClass : class;

        /// <summary>
        /// Registers a class in the IoC container.
        /// </summary>
        /// <typeparam name="TClass">The type to register.</typeparam>
        /// <param name="createInstanceImmediately"><value>True</value> to create an instance right now, <value>False</value> to wait until it is really needed (for lazy instatiation)</param>
        void Register<TClass>(bool createInstanceImmediately) where TClass : class;

        /// <summary>
        /// The factory builds the instance instead of a constructor.
        /// </summary>
        void Register<TClass>(Func<TClass> factory) where TClass : class;

        void Register<TClass>(Func<TClass> factory, bool createInstanceImmediately) where TClass : class;

        /// <summary>
        /// key allows several registrations of the same type side by side.
        /// </summary>
        void Register<TClass>(Func<TClass> factory, string key) where TClass : class;

        void Register<TClass>(Func<TClass> factory, string key, bool createInstanceImmediately) where TClass : class;

        /// <summary>
        /// Clears registrations and created instances.
        /// </summary>
        void Reset();

        /// <summary>
        /// Removes a particular instance from the Ioc container.
        /// </summary>
        /// <typeparam name="TClass">The type to unregister.</typeparam>
        void Unregister<TClass>() where TClass : class;

        /// <summary>
        /// Removes a particular instance from the Ioc container.
        /// </summary>
        /// <typeparam name="TClass">The type to unregister.</typeparam>
        /// <param name="instance">The TClass instance.</param>
        void Unregister<TClass>(TClass instance) where TClass : class;

        /// <summary>
        /// Removes a particular instance from the Ioc container.
        /// </summary>
        /// <param name="key">The key under which the instance is registered.</param>
        /// <typeparam name="TClass">The type to unregister.</typeparam>
        void Unregister<TClass>(string key) where TClass : class;
    }
}
