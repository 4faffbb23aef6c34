// Stand-in for Ninject 3.x: the kernel interfaces (binding, resolution, modules).
using System;
using System.Collections.Generic;
using Ninject.Modules;
using Ninject.Parameters;
using Ninject.Planning.Bindings;
using Ninject.Syntax;

namespace Ninject
{
    /// <summary>
    /// Where bindings are registered.
    /// </summary>
    public interface IBindingRoot
    {
        IBindingToSyntax<T> Bind<T>();

        IBindingToSyntax<object> Bind(Type service);

        void Unbind(Type service);

        IBindingToSyntax<T> Rebind<T>();
    }

    /// <summary>
    /// Where services are resolved; the Get/TryGet/GetAll extension methods sit on top of it.
    /// </summary>
    public interface IResolutionRoot
    {
        /// <summary>
        /// True when a request for the service (with the name, if given) would find a binding,
        /// counting the self-binding of an unbound concrete class.
        /// </summary>
        bool CanResolve(Type service, string name);

        /// <summary>
        /// Resolves one instance. When <paramref name="isOptional"/> is set, a service with no
        /// binding, or with several, gives null instead of an <see cref="ActivationException"/>.
        /// </summary>
        object Resolve(Type service, string name, IParameter[] parameters, bool isOptional);

        /// <summary>
        /// Resolves one instance of every matching binding.
        /// </summary>
        IEnumerable<object> ResolveAll(Type service, string name, IParameter[] parameters);
    }

    /// <summary>
    /// The container.
    /// </summary>
    public interface IKernel : IBindingRoot, IResolutionRoot, IDisposable
    {
        void Load(params INinjectModule[] modules);

        void Load(IEnumerable<INinjectModule> modules);

        bool HasModule(string name);

        IEnumerable<IBinding> GetBindings(Type service);
    }
}
