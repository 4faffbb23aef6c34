// Stand-in for Ninject 3.x (Ninject.Planning.Bindings): one registration of a service.
using System;
using System.Collections.Generic;
using Ninject.Activation;
using Ninject.Parameters;

namespace Ninject.Planning.Bindings
{
    /// <summary>
    /// How a binding produces its instances.
    /// </summary>
    public enum BindingTarget
    {
        Self,
        Type,
        Constant,
        Method
    }

    /// <summary>
    /// A registration of a service: what it resolves to, its name, its scope and its parameters.
    /// </summary>
    public interface IBinding
    {
        Type Service { get; }

        string Name { get; }

        BindingTarget Target { get; }

        /// <summary>
        /// True for the self-bindings the kernel adds on its own for unbound concrete classes.
        /// </summary>
        bool IsImplicit { get; }

        bool IsSingleton { get; }

        ICollection<IParameter> Parameters { get; }
    }

    /// <summary>
    /// The kernel's binding record; the fluent syntax fills it in.
    /// </summary>
    public class Binding : IBinding
    {
        internal readonly object SyncRoot = new object();

        internal bool HasInstance;

        internal object Instance;

        public Binding(Type service)
        {
            Service = service;
            Parameters = new List<IParameter>();
        }

        public Type Service { get; private set; }

        public string Name { get; set; }

        public BindingTarget Target { get; set; }

        public bool IsImplicit { get; set; }

        public bool IsSingleton { get; set; }

        public ICollection<IParameter> Parameters { get; private set; }

        /// <summary>
        /// The concrete type built for Self and Type bindings.
        /// </summary>
        public Type ImplementationType { get; set; }

        /// <summary>
        /// The value of a Constant binding.
        /// </summary>
        public object ConstantValue { get; set; }

        /// <summary>
        /// The factory of a Method binding.
        /// </summary>
        public Func<IContext, object> Method { get; set; }

        public override string ToString()
        {
            string target;
            switch (Target)
            {
                case BindingTarget.Constant:
                    target = "constant value";
                    break;
                case BindingTarget.Method:
                    target = "method";
                    break;
                default:
                    target = ImplementationType == null ? "?" : ImplementationType.Name;
                    break;
            }

            return string.Format("{0} binding from {1} to {2}{3}", IsImplicit ? "implicit self" : (IsSingleton ? "singleton" : "transient"),
                Service.Name, target, Name == null ? string.Empty : " (named " + Name + ")");
        }
    }
}
