// Stand-in for Nancy.Bootstrappers.Ninject 2.x: FactoryModule, the Ninject module Nancy's Ninject
// bootstrapper loads into its kernel (027 loads it into the IoC kernel it hands to Nancy). In Nancy it
// lets the kernel inject Func<T> factories; the stand-in kernel (stubs/Ninject) builds what the
// applications bind, and none of their constructors takes a Func<T>, so loading it adds no binding.
using Ninject.Modules;

namespace Nancy.Bootstrappers.Ninject
{
    public class FactoryModule : NinjectModule
    {
        public override void Load()
        {
        }
    }
}
