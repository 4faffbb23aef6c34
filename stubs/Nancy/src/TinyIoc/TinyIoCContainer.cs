// Stand-in for Nancy 2.x's embedded TinyIoC (Nancy.TinyIoc): a small container. Registrations of a
// type map are singletons unless made multi-instance; registering a type again replaces the
// registration; unregistered concrete classes are built on demand, through the constructor with
// the most parameters the container can supply.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace Nancy.TinyIoc
{
    public class TinyIoCResolutionException : Exception
    {
        public TinyIoCResolutionException(Type type, string reason)
            : base("Unable to resolve type: " + type.FullName + (reason == null ? string.Empty : " (" + reason + ")"))
        {
        }
    }

    public sealed class TinyIoCContainer : IDisposable
    {
        private readonly object _sync = new object();

        private readonly Dictionary<Type, Registration> _registrations = new Dictionary<Type, Registration>();

        public TinyIoCContainer()
        {
            Register(this);
        }

        public sealed class RegisterOptions
        {
            private readonly Registration _registration;

            internal RegisterOptions(Registration registration)
            {
                _registration = registration;
            }

            public RegisterOptions AsSingleton()
            {
                if (_registration.Instance != null)
                    throw new InvalidOperationException("An instance registration is already a singleton.");
                // For a factory registration this flag is set but ignored, because Resolve calls
                // the factory on every request, unlike TinyIoC, which throws when a delegate
                // registration is made singleton.
                _registration.Singleton = true;
                return this;
            }

            public RegisterOptions AsMultiInstance()
            {
                if (_registration.Instance != null)
                    throw new InvalidOperationException("An instance registration cannot be multi-instance.");
                _registration.Singleton = false;
                return this;
            }
        }

        internal sealed class Registration
        {
            public Type Implementation;
            public bool Singleton;
            public object Instance;
            public Func<TinyIoCContainer, object> Factory;
        }

        public RegisterOptions Register<RegisterType, RegisterImplementation>()
            where RegisterType : class
            where RegisterImplementation : class, RegisterType
        {
            return Register(typeof(RegisterType), typeof(RegisterImplementation));
        }

        public RegisterOptions Register<RegisterType>() where RegisterType : class
        {
            return Register(typeof(RegisterType), typeof(RegisterType));
        }

        public RegisterOptions Register<RegisterType>(RegisterType instance) where RegisterType : class
        {
            return Register(typeof(RegisterType), (object)instance);
        }

        public RegisterOptions Register<RegisterType>(Func<TinyIoCContainer, RegisterType> factory) where RegisterType : class
        {
            return Add(typeof(RegisterType), new Registration { Factory = c => factory(c) });
        }

        public RegisterOptions Register(Type registerType, Type registerImplementation)
        {
            if (!registerType.IsAssignableFrom(registerImplementation))
                throw new ArgumentException(registerImplementation.FullName + " does not implement " + registerType.FullName);
            // Every type registration starts as a singleton in this stub, even a concrete class
            // registered as itself, unlike TinyIoC, which makes that case multi-instance by
            // default and only interface or abstract registrations singletons.
            return Add(registerType, new Registration { Implementation = registerImplementation, Singleton = true });
        }

        public RegisterOptions Register(Type registerType, object instance)
        {
            if (instance == null)
                throw new ArgumentNullException("instance");
            return Add(registerType, new Registration { Instance = instance, Singleton = true });
        }

        private RegisterOptions Add(Type registerType, Registration registration)
        {
            lock (_sync)
            {
                // Registrations are keyed by type alone, so this stub has no named registrations,
                // unlike TinyIoC, where a name lets several registrations of one type sit side by
                // side.
                _registrations[registerType] = registration;
            }
            return new RegisterOptions(registration);
        }

        internal bool IsRegistered(Type type)
        {
            lock (_sync)
            {
                return _registrations.ContainsKey(type);
            }
        }

        public bool CanResolve<ResolveType>() where ResolveType : class
        {
            return CanResolve(typeof(ResolveType), 0);
        }

        public ResolveType Resolve<ResolveType>() where ResolveType : class
        {
            return (ResolveType)Resolve(typeof(ResolveType));
        }

        public object Resolve(Type resolveType)
        {
            return Resolve(resolveType, 0);
        }

        public bool TryResolve<ResolveType>(out ResolveType resolvedType) where ResolveType : class
        {
            resolvedType = CanResolve<ResolveType>() ? Resolve<ResolveType>() : null;
            return resolvedType != null;
        }

        /// <summary>
        /// Every registration assignable to the type.
        /// </summary>
        public IEnumerable<ResolveType> ResolveAll<ResolveType>() where ResolveType : class
        {
            List<Type> types;
            lock (_sync)
            {
                // Any registered key assignable to the type is picked up here, so a registration
                // of a derived class or an implementing class counts, unlike TinyIoC, which
                // gathers only the registrations of the requested type itself.
                types = _registrations.Keys.Where(k => typeof(ResolveType).IsAssignableFrom(k)).ToList();
            }
            return types.Select(t => (ResolveType)Resolve(t)).ToList();
        }

        private object Resolve(Type type, int depth)
        {
            if (depth > 100)
                throw new TinyIoCResolutionException(type, "dependency cycle");

            Registration registration;
            lock (_sync)
            {
                _registrations.TryGetValue(type, out registration);
            }

            if (registration == null)
            {
                if (!IsConstructable(type))
                    throw new TinyIoCResolutionException(type, "not registered");
                return Construct(type, depth);
            }

            if (registration.Instance != null)
                return registration.Instance;
            if (registration.Factory != null)
                return registration.Factory(this);
            if (!registration.Singleton)
                return Construct(registration.Implementation, depth);

            lock (registration)
            {
                return registration.Instance ?? (registration.Instance = Construct(registration.Implementation, depth));
            }
        }

        private bool CanResolve(Type type, int depth)
        {
            if (depth > 100)
                return false;
            lock (_sync)
            {
                if (_registrations.ContainsKey(type))
                    return true;
            }
            return IsConstructable(type) && GetConstructor(type, depth) != null;
        }

        private static bool IsConstructable(Type type)
        {
            return type.IsClass && !type.IsAbstract && type != typeof(string) && !type.ContainsGenericParameters &&
                   !typeof(Delegate).IsAssignableFrom(type);
        }

        private ConstructorInfo GetConstructor(Type type, int depth)
        {
            return type.GetConstructors(BindingFlags.Public | BindingFlags.Instance)
                .OrderByDescending(c => c.GetParameters().Length)
                .FirstOrDefault(c => c.GetParameters().All(p => p.HasDefaultValue || CanResolve(p.ParameterType, depth + 1)));
        }

        private object Construct(Type type, int depth)
        {
            var constructor = GetConstructor(type, depth);
            if (constructor == null)
                throw new TinyIoCResolutionException(type, "no constructor whose parameters can all be resolved");

            var arguments = constructor.GetParameters()
                .Select(p => !p.HasDefaultValue || CanResolve(p.ParameterType, depth + 1) ? Resolve(p.ParameterType, depth + 1) : p.DefaultValue)
                .ToArray();
            try
            {
                return constructor.Invoke(arguments);
            }
            catch (TargetInvocationException ex)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException ?? ex).Throw();
                throw;
            }
        }

        public void Dispose()
        {
            List<Registration> registrations;
            lock (_sync)
            {
                registrations = _registrations.Values.ToList();
                _registrations.Clear();
            }

            // Singletons the container built end with it; instances handed to it stay the caller's.
            foreach (var registration in registrations.Where(r => r.Implementation != null && r.Singleton))
            {
                var disposable = registration.Instance as IDisposable;
                if (disposable != null && !ReferenceEquals(disposable, this))
                    disposable.Dispose();
            }
        }
    }
}
