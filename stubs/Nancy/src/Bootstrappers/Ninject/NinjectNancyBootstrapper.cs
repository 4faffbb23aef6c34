// Stand-in for Nancy.Bootstrappers.Ninject 2.x: the bootstrapper whose application container is a
// Ninject kernel; modules and serializers are resolved from the kernel.
using System;
using System.Collections.Generic;
using System.Linq;
using Nancy.Bootstrapper;
using Nancy.Configuration;
using Newtonsoft.Json;
using Ninject;

namespace Nancy.Bootstrappers.Ninject
{
    public class NinjectNancyBootstrapper : NancyBootstrapperBase<IKernel>
    {
        protected override IKernel GetApplicationContainer()
        {
            return new StandardKernel();
        }

        protected override INancyEnvironmentConfigurator GetEnvironmentConfigurator()
        {
            return ApplicationContainer.Get<INancyEnvironmentConfigurator>();
        }

        protected override void RegisterNancyEnvironment(IKernel container, INancyEnvironment environment)
        {
            container.Bind<INancyEnvironment>().ToConstant(environment);
        }

        public override INancyEnvironment GetEnvironment()
        {
            return ApplicationContainer.Get<INancyEnvironment>();
        }

        internal override void RegisterNancyTypes(IKernel container)
        {
            if (!container.GetBindings(typeof(INancyEnvironmentFactory)).Any())
                container.Bind<INancyEnvironmentFactory>().To<DefaultNancyEnvironmentFactory>().InSingletonScope();
            if (!container.GetBindings(typeof(INancyEnvironmentConfigurator)).Any())
                container.Bind<INancyEnvironmentConfigurator>().To<DefaultNancyEnvironmentConfigurator>().InSingletonScope();
        }

        internal override object Resolve(IKernel container, Type type)
        {
            return container.Get(type);
        }

        internal override IEnumerable<ISerializer> ResolveSerializers(IKernel container)
        {
            return container.GetAll<ISerializer>().ToList();
        }

        internal override JsonSerializer ResolveRegisteredJsonSerializer(IKernel container)
        {
            return container.GetBindings(typeof(JsonSerializer)).Any() ? container.Get<JsonSerializer>() : null;
        }
    }
}
