// Stand-in for DryIoc's container: registrations of types and instances, optionally under a key,
// and resolution that builds objects through their constructors, injecting what it can resolve.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace DryIoc
{
    public interface IContainer
    {
        /// <summary>
        /// Each resolve of the service builds a new implementation object.
        /// </summary>
        void Register(Type serviceType, Type implementationType, object serviceKey = null);

        /// <summary>
        /// Each resolve of the service returns this object.
        /// </summary>
        void RegisterInstance(Type serviceType, object instance, object serviceKey = null);

        bool IsRegistered(Type serviceType, object serviceKey = null);

        object Resolve(Type serviceType, object serviceKey = null);
    }

    public static class ContainerExtensions
    {
        public static void RegisterInstance<TService>(this IContainer container, TService instance, object serviceKey = null)
        {
            container.RegisterInstance(typeof(TService), instance, serviceKey);
        }

        public static TService Resolve<TService>(this IContainer container, object serviceKey = null)
        {
            return (TService)container.Resolve(typeof(TService), serviceKey);
        }
    }

    public class Container : IContainer
    {
        private sealed class Registration
        {
            public Type ImplementationType;
            public object Instance;
        }

        private readonly object _sync = new object();
        private readonly Dictionary<(Type, object), Registration> _registrations = new Dictionary<(Type, object), Registration>();

        public Container(Rules rules)
        {
            Rules = rules ?? Rules.Default;
        }

        public Rules Rules { get; }

        public void Register(Type serviceType, Type implementationType, object serviceKey = null)
        {
            if (!serviceType.IsAssignableFrom(implementationType) || !IsConcrete(implementationType))
            {
                throw new InvalidOperationException($"{implementationType} is not a concrete implementation of {serviceType}.");
            }
            Add(serviceType, serviceKey, new Registration { ImplementationType = implementationType });
        }

        public void RegisterInstance(Type serviceType, object instance, object serviceKey = null)
        {
            if (instance != null && !serviceType.IsInstanceOfType(instance))
            {
                throw new InvalidOperationException($"The instance is not of type {serviceType}.");
            }
            Add(serviceType, serviceKey, new Registration { Instance = instance });
        }

        public bool IsRegistered(Type serviceType, object serviceKey = null)
        {
            lock (_sync)
            {
                return _registrations.ContainsKey((serviceType, serviceKey));
            }
        }

        public object Resolve(Type serviceType, object serviceKey = null)
        {
            Registration registration;
            lock (_sync)
            {
                _registrations.TryGetValue((serviceType, serviceKey), out registration);
            }
            if (registration != null)
            {
                return registration.ImplementationType == null ? registration.Instance : Create(registration.ImplementationType);
            }
            if (serviceKey == null && Rules.AutoConcreteTypeResolution && IsConcrete(serviceType))
            {
                return Create(serviceType);
            }
            string key = serviceKey == null ? string.Empty : $" with key '{serviceKey}'";
            throw new InvalidOperationException($"Unable to resolve {serviceType}{key}: it is not registered.");
        }

        private void Add(Type serviceType, object serviceKey, Registration registration)
        {
            lock (_sync)
            {
                if (_registrations.ContainsKey((serviceType, serviceKey)) && Rules.DefaultIfAlreadyRegistered == IfAlreadyRegistered.Keep)
                {
                    return;
                }
                _registrations[(serviceType, serviceKey)] = registration;
            }
        }

        /// <summary>
        /// Uses the public constructor with the most parameters that can all be supplied: from a
        /// registration, by building an unregistered concrete class (when the rule allows it), or
        /// from the parameter's default value.
        /// </summary>
        private object Create(Type implementationType)
        {
            // Chooses the public constructor with the most parameters that can all be supplied.
            // DryIoc, by default, throws instead when a type has more than one public constructor.
            ConstructorInfo constructor = implementationType.GetConstructors()
                .OrderByDescending(c => c.GetParameters().Length)
                .FirstOrDefault(c => c.GetParameters().All(CanSupply));
            if (constructor == null)
            {
                throw new InvalidOperationException($"Unable to build {implementationType}: no public constructor has parameters the container can supply.");
            }

            object[] arguments = constructor.GetParameters()
                .Select(p => IsRegistered(p.ParameterType) || CanBuild(p.ParameterType) ? Resolve(p.ParameterType) : p.DefaultValue)
                .ToArray();
            try
            {
                return constructor.Invoke(arguments);
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        private bool CanSupply(ParameterInfo parameter)
        {
            return IsRegistered(parameter.ParameterType) || CanBuild(parameter.ParameterType) || parameter.HasDefaultValue;
        }

        private bool CanBuild(Type type)
        {
            return Rules.AutoConcreteTypeResolution && IsConcrete(type);
        }

        private static bool IsConcrete(Type type)
        {
            return type.IsClass && !type.IsAbstract && !type.ContainsGenericParameters
                && type != typeof(string) && !typeof(Delegate).IsAssignableFrom(type);
        }
    }
}
