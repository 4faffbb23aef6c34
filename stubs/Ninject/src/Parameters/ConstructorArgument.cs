// Stand-in for Ninject 3.x (Ninject.Parameters): named constructor arguments.
using System;
using Ninject.Activation;

namespace Ninject.Parameters
{
    /// <summary>
    /// A value handed to the activation of a service, matched by name.
    /// </summary>
    public interface IParameter
    {
        string Name { get; }

        bool ShouldInherit { get; }

        object GetValue(IContext context);
    }

    /// <summary>
    /// A parameter whose value is fixed or computed from the context when it is read.
    /// </summary>
    public abstract class Parameter : IParameter
    {
        private readonly Func<IContext, object> _valueCallback;

        protected Parameter(string name, object value, bool shouldInherit)
            : this(name, ctx => value, shouldInherit)
        {
        }

        protected Parameter(string name, Func<IContext, object> valueCallback, bool shouldInherit)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentException("A parameter needs a name.", "name");
            Name = name;
            _valueCallback = valueCallback ?? (ctx => null);
            ShouldInherit = shouldInherit;
        }

        public string Name { get; private set; }

        public bool ShouldInherit { get; private set; }

        public object GetValue(IContext context)
        {
            return _valueCallback(context);
        }
    }

    /// <summary>
    /// Overrides the constructor parameter of the same name, whatever the bindings say.
    /// </summary>
    public class ConstructorArgument : Parameter
    {
        public ConstructorArgument(string name, object value)
            : base(name, value, false)
        {
        }

        public ConstructorArgument(string name, Func<IContext, object> valueCallback)
            : base(name, valueCallback, false)
        {
        }

        public ConstructorArgument(string name, object value, bool shouldInherit)
            : base(name, value, shouldInherit)
        {
        }
    }
}
