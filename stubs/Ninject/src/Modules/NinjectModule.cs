// Stand-in for Ninject 3.x (Ninject.Modules): modules that group bindings and are loaded into a kernel.
using System;
using Ninject.Syntax;

namespace Ninject.Modules
{
    /// <summary>
    /// A set of bindings loaded into a kernel in one go.
    /// </summary>
    public interface INinjectModule
    {
        string Name { get; }

        IKernel Kernel { get; }

        void OnLoad(IKernel kernel);

        void OnUnload(IKernel kernel);
    }

    /// <summary>
    /// Base for modules: override <see cref="Load"/> and call Bind there.
    /// </summary>
    public abstract class NinjectModule : INinjectModule
    {
        public virtual string Name
        {
            get { return GetType().FullName; }
        }

        public IKernel Kernel { get; private set; }

        public void OnLoad(IKernel kernel)
        {
            if (kernel == null)
                throw new ArgumentNullException("kernel");
            Kernel = kernel;
            Load();
        }

        public void OnUnload(IKernel kernel)
        {
            Unload();
            Kernel = null;
        }

        public abstract void Load();

        public virtual void Unload()
        {
        }

        protected IBindingToSyntax<T> Bind<T>()
        {
            return Kernel.Bind<T>();
        }

        protected IBindingToSyntax<object> Bind(Type service)
        {
            return Kernel.Bind(service);
        }
    }
}
