// Stand-in for the TinyIoC container. The engine embeds TinyIoC as source, but only its enums and
// ReverseTypeExtender are part of this project (src/TinyIoC); this file supplies the container with
// the members the engine calls, building objects by reflection.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace TinyIoC
{
    /// <summary>
    /// Constructor parameter values keyed by parameter name.
    /// </summary>
    internal sealed class NamedParameterOverloads : Dictionary<string, object>
    {
        public NamedParameterOverloads(IDictionary<string, object> data)
            : base(data)
        {
        }
    }

    /// <summary>
    /// Maps a type and an optional name to an instance or an implementation type. A type that was
    /// never registered is still built when resolved without a name
    /// (UnregisteredResolutionActions.AttemptResolve).
    /// </summary>
    internal sealed class TinyIoCContainer
    {
        /// <summary>
        /// One registration. One made under an interface or abstract type is shared by every resolve
        /// unless AsMultiInstance is called; one under a class builds a new instance each time unless
        /// AsSingleton is called.
        /// </summary>
        public sealed class RegisterOptions
        {
            internal RegisterOptions(Type implementationType, object instance)
            {
                ImplementationType = implementationType;
                Instance = instance;
            }

            internal Type ImplementationType { get; private set; }

            internal object Instance { get; set; }

            internal bool IsSingleton { get; private set; }

            public RegisterOptions AsSingleton()
            {
                IsSingleton = true;
                return this;
            }

            public RegisterOptions AsMultiInstance()
            {
                IsSingleton = false;
                return this;
            }
        }

        // Only read, so every resolve without parameters can share it.
        private static readonly IDictionary<string, object> NoParameters = new Dictionary<string, object>();

        private readonly Dictionary<(Type, string), RegisterOptions> m_Registrations = new Dictionary<(Type, string), RegisterOptions>();

        public RegisterOptions Register<T>(T instance) where T : class
        {
            return Add(typeof(T), string.Empty, new RegisterOptions(instance.GetType(), instance));
        }

        public RegisterOptions Register<T>() where T : class
        {
            return Register(typeof(T), typeof(T), string.Empty);
        }

        public RegisterOptions Register<TInterface, TImplementation>() where TInterface : class where TImplementation : class, TInterface
        {
            return Register(typeof(TInterface), typeof(TImplementation), string.Empty);
        }

        public RegisterOptions Register<TInterface, TImplementation>(string name) where TInterface : class where TImplementation : class, TInterface
        {
            return Register(typeof(TInterface), typeof(TImplementation), name);
        }

        /// <summary>
        /// Registering the same type and name again replaces the earlier registration.
        /// </summary>
        public RegisterOptions Register(Type registerType, Type registerImplementation, string name)
        {
            var registration = new RegisterOptions(registerImplementation, null);
            return Add(registerType, name, registerType.IsAbstract ? registration.AsSingleton() : registration);
        }

        public T Resolve<T>() where T : class
        {
            return (T)Resolve(typeof(T), string.Empty, NoParameters);
        }

        public T Resolve<T>(NamedParameterOverloads parameters) where T : class
        {
            return (T)Resolve(typeof(T), string.Empty, parameters);
        }

        public T Resolve<T>(string name, NamedParameterOverloads parameters) where T : class
        {
            return (T)Resolve(typeof(T), name, parameters);
        }

        /// <summary>
        /// True when something is registered under the name.
        /// </summary>
        public bool CanResolve<T>(string name, NamedParameterOverloads parameters) where T : class
        {
            return m_Registrations.ContainsKey((typeof(T), name));
        }

        public bool TryResolve<T>(string name, out T resolvedType) where T : class
        {
            RegisterOptions registration;
            if (!m_Registrations.TryGetValue((typeof(T), name), out registration))
            {
                resolvedType = null;
                return false;
            }

            resolvedType = (T)Resolve(registration, NoParameters);
            return true;
        }

        private RegisterOptions Add(Type registerType, string name, RegisterOptions registration)
        {
            m_Registrations[(registerType, name)] = registration;
            return registration;
        }

        private object Resolve(Type type, string name, IDictionary<string, object> parameters)
        {
            RegisterOptions registration;
            if (m_Registrations.TryGetValue((type, name), out registration))
            {
                return Resolve(registration, parameters);
            }

            if (name.Length == 0 && type.IsClass && !type.IsAbstract)
            {
                return Construct(type, parameters);
            }

            throw new InvalidOperationException("Unable to resolve type '" + type.FullName + "'" + (name.Length > 0 ? " with the name '" + name + "'." : "."));
        }

        private object Resolve(RegisterOptions registration, IDictionary<string, object> parameters)
        {
            if (registration.Instance != null)
            {
                return registration.Instance;
            }

            object result = Construct(registration.ImplementationType, parameters);
            if (registration.IsSingleton)
            {
                registration.Instance = result;
            }
            return result;
        }

        /// <summary>
        /// Uses the public constructor with the most parameters. Each parameter is taken from the
        /// overloads by name, else a string gets null, else it is resolved by its type; overloads
        /// that match no parameter are ignored.
        /// </summary>
        private object Construct(Type type, IDictionary<string, object> parameters)
        {
            ConstructorInfo constructor = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).FirstOrDefault();
            if (constructor == null)
            {
                throw new InvalidOperationException("The type '" + type.FullName + "' has no public constructor.");
            }

            object[] arguments = constructor.GetParameters()
                .Select(p =>
                {
                    object value;
                    if (parameters.TryGetValue(p.Name, out value))
                    {
                        return value;
                    }
                    return p.ParameterType == typeof(string) ? null : Resolve(p.ParameterType, string.Empty, NoParameters);
                })
                .ToArray();

            return constructor.Invoke(BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }
    }
}
