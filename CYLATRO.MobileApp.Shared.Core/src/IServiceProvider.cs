/*
 * Dependency container declared here alongside System.IServiceProvider and used instead of it.
 * Types are registered plainly, through a factory or against an interface, each also as a
 * singleton, and resolved with or without caching. GetInstanceOrNull and IsRegistered deal with
 * missing registrations, and CreateInstance passes extra arguments.
 */
using System;

namespace CYLATRO.MobileApp.Shared.Core
{
    public interface IServiceProvider
    {
        object GetInstance(Type serviceType);

        TService GetInstance<TService>();

        TService GetInstanceOrNull<TService>();

        object GetInstanceWithoutCaching(Type serviceType);

        TService GetInstanceWithoutCaching<TService>();

        object CreateInstance(Type type, params object[] args);

        void Register<TClass>() where TClass : class;

        void Register<TClass>(Func<TClass> factory) where TClass : class;

        void Register<TInterface, TClass>() where TInterface : class where TClass : class, TInterface;

        void RegisterSingleton<TClass>() where TClass : class;

        void RegisterSingleton<TClass>(Func<TClass> factory) where TClass : class;

        void RegisterSingleton<TInterface, TClass>() where TInterface : class where TClass : class, TInterface;

        bool IsRegistered<T>();
    }
}
