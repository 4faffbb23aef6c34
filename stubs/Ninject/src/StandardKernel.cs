// Stand-in for Ninject 3.x: StandardKernel, the container. Resolves bindings by service type and
// name, self-binds unbound concrete classes, picks the constructor with the best score (the way
// Ninject's StandardConstructorScorer does: every parameter with a constructor argument, an
// explicit binding or a default value counts; a parameter with none of these puts the constructor
// behind every constructor that has all of its parameters) and injects its parameters.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using Ninject.Activation;
using Ninject.Modules;
using Ninject.Parameters;
using Ninject.Planning.Bindings;
using Ninject.Syntax;

namespace Ninject
{
    public class StandardKernel : IKernel
    {
        private readonly object _sync = new object();

        private readonly Dictionary<Type, List<Binding>> _bindings = new Dictionary<Type, List<Binding>>();

        private readonly Dictionary<string, INinjectModule> _modules = new Dictionary<string, INinjectModule>();

        private bool _disposed;

        /// <summary>
        /// In this stub the kernel takes no settings and loads only the modules it is given, unlike
        /// Ninject's StandardKernel, which by default also scans for and loads extension modules.
        /// </summary>
        public StandardKernel(params INinjectModule[] modules)
        {
            Bind<IKernel>().ToConstant(this);
            Bind<IResolutionRoot>().ToConstant(this);
            Load(modules);
        }

        #region Bindings

        public IBindingToSyntax<T> Bind<T>()
        {
            return new BindingBuilder<T>(AddBinding(typeof(T)));
        }

        public IBindingToSyntax<object> Bind(Type service)
        {
            if (service == null)
                throw new ArgumentNullException("service");
            return new BindingBuilder<object>(AddBinding(service));
        }

        public void Unbind(Type service)
        {
            lock (_sync)
            {
                _bindings.Remove(service);
            }
        }

        public IBindingToSyntax<T> Rebind<T>()
        {
            Unbind(typeof(T));
            return Bind<T>();
        }

        public IEnumerable<IBinding> GetBindings(Type service)
        {
            lock (_sync)
            {
                List<Binding> list;
                return _bindings.TryGetValue(service, out list) ? list.ToArray() : new Binding[0];
            }
        }

        private Binding AddBinding(Type service)
        {
            // Until To... is called the binding builds the service type itself.
            var binding = new Binding(service) { Target = BindingTarget.Self, ImplementationType = service };
            lock (_sync)
            {
                List<Binding> list;
                if (!_bindings.TryGetValue(service, out list))
                    _bindings[service] = list = new List<Binding>();
                list.Add(binding);
            }
            return binding;
        }

        #endregion

        #region Modules

        public void Load(params INinjectModule[] modules)
        {
            Load((IEnumerable<INinjectModule>)modules);
        }

        public void Load(IEnumerable<INinjectModule> modules)
        {
            if (modules == null)
                return;
            foreach (var module in modules)
            {
                if (module == null)
                    continue;
                lock (_sync)
                {
                    INinjectModule existing;
                    if (_modules.TryGetValue(module.Name, out existing))
                        throw new NotSupportedException(string.Format(
                            "Error loading module '{0}' of type {1}: another module (of type {2}) with the same name has already been loaded.",
                            module.Name, module.GetType().Name, existing.GetType().Name));
                    _modules[module.Name] = module;
                }
                module.OnLoad(this);
            }
        }

        public bool HasModule(string name)
        {
            lock (_sync)
            {
                return _modules.ContainsKey(name);
            }
        }

        #endregion

        #region Resolution

        public bool CanResolve(Type service, string name)
        {
            return FindBindings(service, name, false).Count > 0 || (name == null && IsSelfBindable(service));
        }

        public object Resolve(Type service, string name, IParameter[] parameters, bool isOptional)
        {
            if (service == null)
                throw new ArgumentNullException("service");
            return ResolveSingle(new ActivationRequest(service, name, null), parameters ?? new IParameter[0], isOptional);
        }

        public IEnumerable<object> ResolveAll(Type service, string name, IParameter[] parameters)
        {
            if (service == null)
                throw new ArgumentNullException("service");
            var request = new ActivationRequest(service, name, null);
            // In this stub every instance is built at the call and a fixed list is returned;
            // Ninject's GetAll is evaluated lazily, so its instances are resolved only when the
            // sequence is enumerated, and again on each enumeration.
            return FindBindings(service, name, true)
                .Select(b => Activate(b, request, parameters ?? new IParameter[0]))
                .ToList();
        }

        private object ResolveSingle(ActivationRequest request, IList<IParameter> parameters, bool isOptional)
        {
            var bindings = FindBindings(request.Service, request.Name, true);
            if (bindings.Count == 0)
            {
                if (isOptional)
                    return null;
                throw new ActivationException(FormatError(request,
                    request.Name == null
                        ? "No matching bindings are available, and the type is not self-bindable."
                        : "No matching bindings named '" + request.Name + "' are available."));
            }

            if (bindings.Count > 1)
            {
                if (isOptional)
                    return null;
                throw new ActivationException(FormatError(request,
                    "More than one matching bindings are available." + Environment.NewLine + "Matching bindings:" + Environment.NewLine +
                    string.Join(Environment.NewLine, bindings.Select((b, i) => string.Format("  {0}) {1}", i + 1, b)))));
            }

            return Activate(bindings[0], request, parameters);
        }

        /// <summary>
        /// Bindings that answer a request: those of the service carrying the name when one is asked
        /// for, all of them otherwise. Explicit bindings win over implicit self-bindings; with
        /// neither, an unbound concrete class gets an implicit self-binding (when allowed).
        /// </summary>
        private List<Binding> FindBindings(Type service, string name, bool createImplicit)
        {
            lock (_sync)
            {
                List<Binding> list;
                var matching = _bindings.TryGetValue(service, out list)
                    ? list.Where(b => name == null || b.Name == name).ToList()
                    : new List<Binding>();

                var explicitBindings = matching.Where(b => !b.IsImplicit).ToList();
                if (explicitBindings.Count > 0)
                    return explicitBindings;
                if (matching.Count > 0)
                    return matching;

                if (createImplicit && name == null && IsSelfBindable(service))
                {
                    var binding = new Binding(service) { Target = BindingTarget.Self, ImplementationType = service, IsImplicit = true };
                    if (list == null)
                        _bindings[service] = list = new List<Binding>();
                    list.Add(binding);
                    matching.Add(binding);
                }

                return matching;
            }
        }

        private static bool IsSelfBindable(Type service)
        {
            return !service.IsInterface && !service.IsAbstract && !service.IsValueType && service != typeof(string) &&
                   !service.ContainsGenericParameters && !service.IsArray && !typeof(Delegate).IsAssignableFrom(service);
        }

        private object Activate(Binding binding, ActivationRequest request, IList<IParameter> parameters)
        {
            for (var parent = request.ParentRequest as ActivationRequest; parent != null; parent = parent.ParentRequest as ActivationRequest)
            {
                if (ReferenceEquals(parent.Binding, binding))
                    throw new ActivationException(FormatError(request, "A cyclical dependency was detected between the constructors of two services."));
            }

            request.Binding = binding;

            if (!binding.IsSingleton)
                return Create(binding, request, parameters);

            lock (binding.SyncRoot)
            {
                if (!binding.HasInstance)
                {
                    binding.Instance = Create(binding, request, parameters);
                    binding.HasInstance = true;
                }
                return binding.Instance;
            }
        }

        private object Create(Binding binding, ActivationRequest request, IList<IParameter> parameters)
        {
            var context = new Context(this, request, parameters.Concat(binding.Parameters).ToList());
            switch (binding.Target)
            {
                case BindingTarget.Constant:
                    return binding.ConstantValue;
                case BindingTarget.Method:
                    // A method that returns null gives null in this stub, unlike Ninject, which by
                    // default throws an ActivationException because null injection is not allowed.
                    return binding.Method(context);
                default:
                    return Construct(binding.ImplementationType, context);
            }
        }

        private object Construct(Type type, Context context)
        {
            if (type.IsInterface || type.IsAbstract || type.ContainsGenericParameters)
                throw new ActivationException(FormatError(context.Request, "The type " + type.Name + " is an interface or an abstract class and cannot be built."));

            var constructors = type.GetConstructors(BindingFlags.Public | BindingFlags.Instance);
            if (constructors.Length == 0)
                throw new ActivationException(FormatError(context.Request, "The type " + type.Name + " has no public constructor."));

            ConstructorInfo constructor;
            if (constructors.Length == 1)
            {
                constructor = constructors[0];
            }
            else
            {
                var best = constructors.GroupBy(c => Score(c, context)).OrderByDescending(g => g.Key).First().ToList();
                if (best.Count > 1)
                    throw new ActivationException(FormatError(context.Request,
                        "Several constructors of " + type.Name + " have the same priority: " +
                        string.Join("; ", best.Select(c => "(" + string.Join(", ", c.GetParameters().Select(p => p.ParameterType.Name + " " + p.Name)) + ")"))));
                constructor = best[0];
            }

            var arguments = constructor.GetParameters().Select(p => ResolveParameter(p, constructor, context)).ToArray();
            try
            {
                // In this stub only the constructor is injected. Ninject also injects properties
                // and methods marked [Inject], calls Initialize on IInitializable instances and
                // Start on IStartable instances, and runs activation actions; none of that happens
                // here.
                return constructor.Invoke(arguments);
            }
            catch (TargetInvocationException ex)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException ?? ex).Throw();
                throw;
            }
        }

        /// <summary>
        /// In this stub the score ignores the [Inject] attribute; in Ninject's
        /// StandardConstructorScorer a constructor marked [Inject] scores int.MaxValue and so wins
        /// over every other constructor.
        /// </summary>
        private int Score(ConstructorInfo constructor, Context context)
        {
            var score = 1;
            foreach (var parameter in constructor.GetParameters())
            {
                if (FindArgument(parameter, context) != null)
                {
                    score++;
                    continue;
                }

                Type elementType;
                var targetType = IsMultiInjection(parameter.ParameterType, out elementType) ? elementType : parameter.ParameterType;
                if (GetBindings(targetType).Any(b => !b.IsImplicit) || parameter.HasDefaultValue)
                {
                    score++;
                    continue;
                }

                score++;
                if (score > 0)
                    score += int.MinValue;
            }
            return score;
        }

        private static ConstructorArgument FindArgument(ParameterInfo parameter, Context context)
        {
            return context.Parameters.OfType<ConstructorArgument>().FirstOrDefault(a => a.Name == parameter.Name);
        }

        private object ResolveParameter(ParameterInfo parameter, ConstructorInfo constructor, Context context)
        {
            var argument = FindArgument(parameter, context);
            if (argument != null)
                return argument.GetValue(context);

            var inherited = context.Parameters.Where(p => p.ShouldInherit).ToList();
            var request = new ActivationRequest(parameter.ParameterType, null, context.Request)
            {
                Target = string.Format("parameter {0} of constructor of type {1}", parameter.Name, constructor.DeclaringType.Name)
            };

            Type elementType;
            if (IsMultiInjection(parameter.ParameterType, out elementType))
            {
                var items = FindBindings(elementType, null, true)
                    .Select(b => Activate(b, new ActivationRequest(elementType, null, request), inherited))
                    .ToList();
                var array = Array.CreateInstance(elementType, items.Count);
                for (var i = 0; i < items.Count; i++)
                    array.SetValue(items[i], i);
                if (parameter.ParameterType.IsArray || parameter.ParameterType.IsInterface)
                    return array;
                return Activator.CreateInstance(parameter.ParameterType, array);
            }

            var value = ResolveSingle(request, inherited, parameter.HasDefaultValue);
            if (value == null && parameter.HasDefaultValue)
                return parameter.DefaultValue;
            return value;
        }

        /// <summary>
        /// Arrays, IEnumerable/ICollection/IList of T and List of T take every binding of T.
        /// </summary>
        private static bool IsMultiInjection(Type type, out Type elementType)
        {
            elementType = null;
            if (type.IsArray)
            {
                elementType = type.GetElementType();
                return true;
            }

            if (!type.IsGenericType)
                return false;
            var definition = type.GetGenericTypeDefinition();
            if (definition == typeof(IEnumerable<>) || definition == typeof(ICollection<>) || definition == typeof(IList<>) ||
                definition == typeof(List<>))
            {
                elementType = type.GetGenericArguments()[0];
                return true;
            }
            return false;
        }

        private static string FormatError(IRequest request, string reason)
        {
            var text = new StringBuilder();
            text.AppendLine("Error activating " + request.Service.Name + (request.Name == null ? string.Empty : " (named " + request.Name + ")"));
            text.AppendLine(reason);
            text.AppendLine("Activation path:");
            for (var current = request; current != null; current = current.ParentRequest)
            {
                var activation = current as ActivationRequest;
                text.AppendLine(activation != null && activation.Target != null
                    ? string.Format("  {0}) Injection of dependency {1} into {2}", current.Depth + 1, current.Service.Name, activation.Target)
                    : string.Format("  {0}) Request for {1}", current.Depth + 1, current.Service.Name));
            }
            return text.ToString();
        }

        #endregion

        public bool IsDisposed
        {
            get { return _disposed; }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (_disposed || !disposing)
                return;
            _disposed = true;

            List<Binding> all;
            lock (_sync)
            {
                all = _bindings.Values.SelectMany(l => l).ToList();
                _bindings.Clear();
            }

            // Instances the kernel built for singleton bindings end with it; constants are the
            // caller's.
            foreach (var binding in all.Where(b => b.IsSingleton && b.HasInstance && b.Target != BindingTarget.Constant))
            {
                var disposable = binding.Instance as IDisposable;
                if (disposable != null && !ReferenceEquals(disposable, this))
                    disposable.Dispose();
            }
        }

        /// <summary>
        /// A request plus the binding that answered it and the injection target, for cycle
        /// detection and error messages.
        /// </summary>
        private sealed class ActivationRequest : IRequest
        {
            public ActivationRequest(Type service, string name, IRequest parentRequest)
            {
                Service = service;
                Name = name;
                ParentRequest = parentRequest;
                Depth = parentRequest == null ? 0 : parentRequest.Depth + 1;
            }

            public Type Service { get; private set; }

            public string Name { get; private set; }

            public IRequest ParentRequest { get; private set; }

            public int Depth { get; private set; }

            public Binding Binding { get; set; }

            public string Target { get; set; }
        }
    }
}
