/*
 * Base for factories that build objects from an IServiceProvider through GetInstanceWithoutCaching
 * and CreateInstance. The generic CreateInstance checks the resolved result for null and for its
 * type, while the Type overload returns whatever is resolved.
 * CreateInstanceWithoutParameterCaching picks a constructor and fills each parameter from a
 * caller-supplied object or from the provider. It then has the provider construct the type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace CYLATRO.MobileApp.Shared.Core
{
    public abstract class InstanceFactoryBase
    {
        protected InstanceFactoryBase(IServiceProvider instanceFactory)
        {
            InstanceFactory = instanceFactory ?? throw new ArgumentNullException(nameof(instanceFactory));
        }

        protected IServiceProvider InstanceFactory { get; }

        protected object CreateInstance(Type instanceType)
        {
            if (instanceType == null)
            {
                throw new ArgumentNullException(nameof(instanceType));
            }

            return InstanceFactory.GetInstanceWithoutCaching(instanceType);
        }

        protected TInstanceType CreateInstance<TInstanceType>() where TInstanceType : class
        {
            object result = InstanceFactory.GetInstanceWithoutCaching(typeof(TInstanceType));
            if (result == null)
            {
                throw new InvalidOperationException($"could not resolve instance of type '{typeof(TInstanceType)}'");
            }

            var resultType = result as TInstanceType;
            if (resultType == null)
            {
                throw new InvalidOperationException($"instance does not have expected type, expected '{typeof(TInstanceType)}' but was '{result.GetType()}'");
            }

            return resultType;
        }

        protected TInstanceType CreateInstanceWithoutParameterCaching<TInstanceType>(object parameter = null, ConstructorInfo constructor = null) where TInstanceType : class
        {
            var instanceType = typeof(TInstanceType);

            // Without an explicit constructor, the first one from GetConstructors (public ones
            // only) is used. A type with none makes First throw InvalidOperationException.
            ConstructorInfo selectedConstructor = constructor ?? instanceType.GetConstructors().First();

            List<object> resolveParameters = new List<object>();
            foreach (ParameterInfo parameterInfo in selectedConstructor.GetParameters())
            {
                // The supplied object fills every parameter whose type accepts it, so two
                // compatible parameters both receive it. All other parameters, such as an ILogger,
                // are resolved from the provider.
                if (parameter != null && parameterInfo.ParameterType.IsAssignableFrom(parameter.GetType()))
                {
                    resolveParameters.Add(parameter);
                }
                else
                {
                    object parameterInstance = InstanceFactory.GetInstanceWithoutCaching(parameterInfo.ParameterType);
                    resolveParameters.Add(parameterInstance);
                }
            }

            // The cast throws InvalidCastException if the provider returns another type.
            return (TInstanceType) InstanceFactory.CreateInstance(instanceType, resolveParameters.ToArray());
        }
    }
}
