// Stand-in for Nancy 2.x: DefaultNancyBootstrapper, the bootstrapper over the embedded TinyIoC
// container.
using System;
using System.Collections.Generic;
using Nancy.Bootstrapper;
using Nancy.Configuration;
using Nancy.TinyIoc;
using Newtonsoft.Json;

namespace Nancy
{
    public class DefaultNancyBootstrapper : NancyBootstrapperBase<TinyIoCContainer>
    {
        protected override TinyIoCContainer GetApplicationContainer()
        {
            return new TinyIoCContainer();
        }

        protected override INancyEnvironmentConfigurator GetEnvironmentConfigurator()
        {
            return ApplicationContainer.Resolve<INancyEnvironmentConfigurator>();
        }

        protected override void RegisterNancyEnvironment(TinyIoCContainer container, INancyEnvironment environment)
        {
            container.Register(environment);
        }

        public override INancyEnvironment GetEnvironment()
        {
            return ApplicationContainer.Resolve<INancyEnvironment>();
        }

        internal override void RegisterNancyTypes(TinyIoCContainer container)
        {
            if (!container.IsRegistered(typeof(INancyEnvironmentFactory)))
                container.Register<INancyEnvironmentFactory, DefaultNancyEnvironmentFactory>();
            if (!container.IsRegistered(typeof(INancyEnvironmentConfigurator)))
                container.Register<INancyEnvironmentConfigurator, DefaultNancyEnvironmentConfigurator>();
        }

        internal override object Resolve(TinyIoCContainer container, Type type)
        {
            return container.Resolve(type);
        }

        internal override IEnumerable<ISerializer> ResolveSerializers(TinyIoCContainer container)
        {
            return container.ResolveAll<ISerializer>();
        }

        internal override JsonSerializer ResolveRegisteredJsonSerializer(TinyIoCContainer container)
        {
            return container.IsRegistered(typeof(JsonSerializer)) ? container.Resolve<JsonSerializer>() : null;
        }
    }
}
