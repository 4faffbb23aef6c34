// Stand-in for Ninject 3.x (Ninject.Syntax): the fluent binding syntax (To/ToSelf/ToConstant/ToMethod,
// scope, name and constructor arguments).
using System;
using Ninject.Activation;
using Ninject.Parameters;
using Ninject.Planning.Bindings;

namespace Ninject.Syntax
{
    /// <summary>
    /// Marker for the fluent syntax interfaces.
    /// </summary>
    public interface IFluentSyntax
    {
    }

    /// <summary>
    /// First step of a binding: what the service resolves to.
    /// </summary>
    public interface IBindingToSyntax<T> : IFluentSyntax
    {
        /// <summary>
        /// Ninject's ToProvider and ToConstructor targets are absent in this stub.
        /// </summary>
        IBindingWhenInNamedWithOrOnSyntax<T> ToSelf();

        IBindingWhenInNamedWithOrOnSyntax<T> To<TImplementation>() where TImplementation : T;

        IBindingWhenInNamedWithOrOnSyntax<T> To(Type implementation);

        IBindingWhenInNamedWithOrOnSyntax<T> ToConstant<TImplementation>(TImplementation value) where TImplementation : T;

        IBindingWhenInNamedWithOrOnSyntax<T> ToMethod(Func<IContext, T> method);
    }

    /// <summary>
    /// Scope of a binding.
    /// </summary>
    public interface IBindingInSyntax<T> : IFluentSyntax
    {
        /// <summary>
        /// Ninject's InThreadScope and InScope are absent in this stub, so a binding is either
        /// singleton or transient.
        /// </summary>
        IBindingNamedWithOrOnSyntax<T> InSingletonScope();

        IBindingNamedWithOrOnSyntax<T> InTransientScope();
    }

    /// <summary>
    /// Name of a binding.
    /// </summary>
    public interface IBindingNamedSyntax<T> : IFluentSyntax
    {
        IBindingWithOrOnSyntax<T> Named(string name);
    }

    /// <summary>
    /// Parameters of a binding.
    /// </summary>
    public interface IBindingWithSyntax<T> : IFluentSyntax
    {
        IBindingWithOrOnSyntax<T> WithConstructorArgument(string name, object value);

        IBindingWithOrOnSyntax<T> WithConstructorArgument(string name, Func<IContext, object> callback);

        IBindingWithOrOnSyntax<T> WithParameter(IParameter parameter);
    }

    /// <summary>
    /// In this stub this interface is empty; Ninject's OnActivation and OnDeactivation actions are
    /// absent.
    /// </summary>
    public interface IBindingWithOrOnSyntax<T> : IBindingWithSyntax<T>
    {
    }

    public interface IBindingNamedWithOrOnSyntax<T> : IBindingNamedSyntax<T>, IBindingWithOrOnSyntax<T>
    {
    }

    public interface IBindingInNamedWithOrOnSyntax<T> : IBindingInSyntax<T>, IBindingNamedWithOrOnSyntax<T>
    {
    }

    /// <summary>
    /// In this stub this interface adds nothing; Ninject's When conditions are absent, so no
    /// binding is conditional.
    /// </summary>
    public interface IBindingWhenInNamedWithOrOnSyntax<T> : IBindingInNamedWithOrOnSyntax<T>
    {
    }

    /// <summary>
    /// Fills in one <see cref="Binding"/> as the fluent calls come.
    /// </summary>
    internal sealed class BindingBuilder<T> : IBindingToSyntax<T>, IBindingWhenInNamedWithOrOnSyntax<T>
    {
        private readonly Binding _binding;

        public BindingBuilder(Binding binding)
        {
            _binding = binding;
        }

        public IBindingWhenInNamedWithOrOnSyntax<T> ToSelf()
        {
            return To(_binding.Service, BindingTarget.Self);
        }

        public IBindingWhenInNamedWithOrOnSyntax<T> To<TImplementation>() where TImplementation : T
        {
            return To(typeof(TImplementation), BindingTarget.Type);
        }

        public IBindingWhenInNamedWithOrOnSyntax<T> To(Type implementation)
        {
            if (implementation == null)
                throw new ArgumentNullException("implementation");
            if (!_binding.Service.IsAssignableFrom(implementation) && !_binding.Service.ContainsGenericParameters)
                throw new ArgumentException(implementation.FullName + " does not implement " + _binding.Service.FullName, "implementation");
            return To(implementation, BindingTarget.Type);
        }

        private IBindingWhenInNamedWithOrOnSyntax<T> To(Type implementation, BindingTarget target)
        {
            _binding.Target = target;
            _binding.ImplementationType = implementation;
            return this;
        }

        public IBindingWhenInNamedWithOrOnSyntax<T> ToConstant<TImplementation>(TImplementation value) where TImplementation : T
        {
            _binding.Target = BindingTarget.Constant;
            _binding.ConstantValue = value;
            // A constant is one instance for the life of the kernel.
            _binding.IsSingleton = true;
            return this;
        }

        public IBindingWhenInNamedWithOrOnSyntax<T> ToMethod(Func<IContext, T> method)
        {
            if (method == null)
                throw new ArgumentNullException("method");
            _binding.Target = BindingTarget.Method;
            _binding.Method = ctx => method(ctx);
            return this;
        }

        public IBindingNamedWithOrOnSyntax<T> InSingletonScope()
        {
            _binding.IsSingleton = true;
            return this;
        }

        public IBindingNamedWithOrOnSyntax<T> InTransientScope()
        {
            _binding.IsSingleton = false;
            return this;
        }

        public IBindingWithOrOnSyntax<T> Named(string name)
        {
            _binding.Name = name;
            return this;
        }

        public IBindingWithOrOnSyntax<T> WithConstructorArgument(string name, object value)
        {
            return WithParameter(new ConstructorArgument(name, value));
        }

        public IBindingWithOrOnSyntax<T> WithConstructorArgument(string name, Func<IContext, object> callback)
        {
            return WithParameter(new ConstructorArgument(name, callback));
        }

        public IBindingWithOrOnSyntax<T> WithParameter(IParameter parameter)
        {
            _binding.Parameters.Add(parameter);
            return this;
        }
    }
}
