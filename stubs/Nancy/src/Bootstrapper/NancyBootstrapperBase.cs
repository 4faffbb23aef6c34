// Stand-in for Nancy 2.x (Nancy.Bootstrapper): the bootstrapper contract and its base class with
// the hooks applications override (GetApplicationContainer, ConfigureApplicationContainer,
// Configure(INancyEnvironment), the environment registration, ApplicationStartup with the
// pipelines). Initialise runs them in Nancy's order; GetEngine finds the modules, builds each once
// to read its routes, and gathers the serializers.
using System;
using System.Collections.Generic;
using System.Linq;
using Nancy.Configuration;
using Nancy.Responses;
using Newtonsoft.Json;

namespace Nancy.Bootstrapper
{
    public interface INancyBootstrapper : IDisposable
    {
        void Initialise();

        INancyEngine GetEngine();

        INancyEnvironment GetEnvironment();
    }

    public abstract class NancyBootstrapperBase<TContainer> : INancyBootstrapper where TContainer : class
    {
        private readonly object _sync = new object();

        private bool _initialised;

        private INancyEngine _engine;

        protected NancyBootstrapperBase()
        {
            ApplicationPipelines = new Pipelines();
        }

        /// <summary>
        /// The container the application's services and modules come from.
        /// </summary>
        protected TContainer ApplicationContainer { get; private set; }

        protected IPipelines ApplicationPipelines { get; private set; }

        /// <summary>
        /// Where views and other application files are looked up.
        /// </summary>
        protected virtual string RootPath
        {
            get { return AppDomain.CurrentDomain.BaseDirectory; }
        }

        /// <summary>
        /// The module types served: every concrete NancyModule of the application assemblies.
        /// </summary>
        protected virtual IEnumerable<Type> Modules
        {
            get { return AppDomainAssemblyTypeScanner.TypesOf<INancyModule>(); }
        }

        public void Initialise()
        {
            lock (_sync)
            {
                if (_initialised)
                    return;

                ApplicationContainer = GetApplicationContainer();
                ConfigureApplicationContainer(ApplicationContainer);
                RegisterNancyTypes(ApplicationContainer);
                RegisterNancyEnvironment(ApplicationContainer, GetEnvironmentConfigurator().ConfigureEnvironment(Configure));
                ApplicationStartup(ApplicationContainer, ApplicationPipelines);
                _initialised = true;
            }
        }

        public INancyEngine GetEngine()
        {
            lock (_sync)
            {
                if (!_initialised)
                    throw new InvalidOperationException("Bootstrapper is not initialised. Call Initialise before GetEngine.");
                return _engine ?? (_engine = BuildEngine());
            }
        }

        private INancyEngine BuildEngine()
        {
            var environment = GetEnvironment();

            var serializers = new List<ISerializer>(ResolveSerializers(ApplicationContainer));
            foreach (var type in AppDomainAssemblyTypeScanner.TypesOf<ISerializer>())
            {
                if (serializers.All(s => s.GetType() != type))
                    serializers.Add((ISerializer)Resolve(ApplicationContainer, type));
            }
            serializers.Add(new DefaultJsonSerializer(ResolveRegisteredJsonSerializer(ApplicationContainer)));
            var serializerFactory = new DefaultSerializerFactory(serializers);

            var rootPath = RootPath;
            Func<Type, NancyContext, INancyModule> moduleFactory = (type, context) =>
            {
                var module = (INancyModule)Resolve(ApplicationContainer, type);
                module.Context = context;
                module.Response = new DefaultResponseFormatter(rootPath, context, serializerFactory, environment);
                context.NegotiationContext.ModuleName = ModuleName(type);
                context.NegotiationContext.ModulePath = module.ModulePath;
                return module;
            };

            var routes = new List<RouteCacheEntry>();
            foreach (var type in Modules)
            {
                var module = (INancyModule)Resolve(ApplicationContainer, type);
                var index = 0;
                foreach (var route in module.Routes)
                {
                    routes.Add(new RouteCacheEntry
                    {
                        ModuleType = type,
                        Index = index++,
                        Method = route.Method,
                        Path = route.Path,
                        Pattern = new Routing.RoutePattern(route.Path),
                        Condition = route.Condition
                    });
                }
                var disposable = module as IDisposable;
                if (disposable != null)
                    disposable.Dispose();
            }

            return new NancyEngine(routes, ApplicationPipelines, moduleFactory, serializerFactory, environment, rootPath);
        }

        private static string ModuleName(Type type)
        {
            var name = type.Name;
            return name.EndsWith("Module", StringComparison.Ordinal) ? name.Substring(0, name.Length - "Module".Length) : name;
        }

        public abstract INancyEnvironment GetEnvironment();

        /// <summary>
        /// Fills in the environment (diagnostics, tracing and other settings).
        /// </summary>
        public virtual void Configure(INancyEnvironment environment)
        {
        }

        protected abstract TContainer GetApplicationContainer();

        protected abstract INancyEnvironmentConfigurator GetEnvironmentConfigurator();

        protected abstract void RegisterNancyEnvironment(TContainer container, INancyEnvironment environment);

        /// <summary>
        /// Registers the application's own services in the container, before Nancy's.
        /// </summary>
        protected virtual void ConfigureApplicationContainer(TContainer existingContainer)
        {
        }

        /// <summary>
        /// Runs once the container and the environment are ready; the place to add pipeline hooks.
        /// </summary>
        protected virtual void ApplicationStartup(TContainer container, IPipelines pipelines)
        {
        }

        /// <summary>
        /// Registers the services Nancy itself resolves from the container, where the application
        /// has not registered its own.
        /// </summary>
        internal abstract void RegisterNancyTypes(TContainer container);

        internal abstract object Resolve(TContainer container, Type type);

        /// <summary>
        /// The serializers registered in the container.
        /// </summary>
        internal abstract IEnumerable<ISerializer> ResolveSerializers(TContainer container);

        /// <summary>
        /// The Newtonsoft serializer registered in the container, or null.
        /// </summary>
        internal abstract JsonSerializer ResolveRegisteredJsonSerializer(TContainer container);

        public virtual void Dispose()
        {
            var engine = _engine;
            if (engine != null)
                engine.Dispose();
            var container = ApplicationContainer as IDisposable;
            if (container != null)
                container.Dispose();
        }
    }
}
