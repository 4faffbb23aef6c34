// Stand-in for Nancy 2.x: NancyModule, the base of the application's route modules (Get/Post/Put/
// Delete... with sync and async handlers, relative to the module path), and Route.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Nancy.Bootstrapper;
using Nancy.Responses.Negotiation;

namespace Nancy
{
    public interface INancyModule
    {
        string ModulePath { get; }

        IEnumerable<Route> Routes { get; }

        NancyContext Context { get; set; }

        Request Request { get; set; }

        IResponseFormatter Response { get; set; }

        BeforePipeline Before { get; set; }

        AfterPipeline After { get; set; }

        ErrorPipeline OnError { get; set; }

        ViewRenderer View { get; }

        Negotiator Negotiate { get; }
    }

    /// <summary>
    /// One route of a module: method, full path (module path plus route path) and handler.
    /// </summary>
    public class Route
    {
        /// <summary>
        /// Nancy's Route exposes the method, path, name and condition through a Description of type
        /// RouteDescription. This stub lacks that type and keeps them on the Route itself.
        /// </summary>
        public Route(string method, string path, Func<NancyContext, bool> condition, string name,
            Func<object, CancellationToken, Task<object>> action)
        {
            Method = method;
            Path = path;
            Condition = condition;
            Name = name ?? string.Empty;
            Action = action;
        }

        public string Method { get; private set; }

        public string Path { get; private set; }

        public Func<NancyContext, bool> Condition { get; private set; }

        public string Name { get; private set; }

        public Func<object, CancellationToken, Task<object>> Action { get; private set; }

        /// <summary>
        /// Runs the handler with the route's captures.
        /// </summary>
        public Task<object> Invoke(DynamicDictionary parameters, CancellationToken cancellationToken)
        {
            return Action(parameters, cancellationToken);
        }
    }

    /// <summary>
    /// View["name"]: a negotiated response that renders the named view for HTML requests.
    /// </summary>
    public class ViewRenderer
    {
        private readonly INancyModule _module;

        public ViewRenderer(INancyModule module)
        {
            _module = module;
        }

        public Negotiator this[string viewName]
        {
            get { return _module.Negotiate.WithView(viewName); }
        }

        public Negotiator this[string viewName, dynamic model]
        {
            get { return _module.Negotiate.WithView(viewName).WithModel((object)model); }
        }
    }

    /// <summary>
    /// Only routing, the pipelines, Response, View and Negotiate are present. Nancy's module also
    /// offers members such as ViewBag, Text and ModelValidationResult.
    /// </summary>
    public abstract class NancyModule : INancyModule
    {
        private readonly List<Route> _routes = new List<Route>();

        protected NancyModule()
            : this(string.Empty)
        {
        }

        protected NancyModule(string modulePath)
        {
            ModulePath = modulePath ?? string.Empty;
            Before = new BeforePipeline();
            After = new AfterPipeline();
            OnError = new ErrorPipeline();
        }

        public string ModulePath { get; protected set; }

        public virtual IEnumerable<Route> Routes
        {
            get { return _routes.AsReadOnly(); }
        }

        public NancyContext Context { get; set; }

        public Request Request
        {
            get { return Context == null ? null : Context.Request; }
            set { Context.Request = value; }
        }

        public IResponseFormatter Response { get; set; }

        public BeforePipeline Before { get; set; }

        public AfterPipeline After { get; set; }

        public ErrorPipeline OnError { get; set; }

        public ViewRenderer View
        {
            get { return new ViewRenderer(this); }
        }

        /// <summary>
        /// A negotiator on the current request.
        /// </summary>
        public Negotiator Negotiate
        {
            get { return new Negotiator(Context); }
        }

        public virtual void Delete(string path, Func<dynamic, object> action, Func<NancyContext, bool> condition = null, string name = null)
        {
            AddRoute("DELETE", path, (args, ct) => Task.FromResult(action((DynamicDictionary)args)), condition, name);
        }

        public virtual void Delete<T>(string path, Func<dynamic, T> action, Func<NancyContext, bool> condition = null, string name = null)
        {
            AddRoute("DELETE", path, (args, ct) => Task.FromResult((object)action((DynamicDictionary)args)), condition, name);
        }

        public virtual void Delete(string path, Func<dynamic, Task<object>> action, Func<NancyContext, bool> condition = null, string name = null)
        {
            AddRoute("DELETE", path, (args, ct) => action((DynamicDictionary)args), condition, name);
        }

        public virtual void Delete<T>(string path, Func<dynamic, Task<T>> action, Func<NancyContext, bool> condition = null, string name = null)
        {
            AddRoute("DELETE", path, (args, ct) => Box(action((DynamicDictionary)args)), condition, name);
        }

        public virtual void Delete(string path, Func<dynamic, CancellationToken, Task<object>> action, Func<NancyContext, bool> condition = null, string name = null)
        {
            AddRoute("DELETE", path, (args, ct) => action((DynamicDictionary)args, ct), condition, name);
        }

        public virtual void Delete<T>(string path, Func<dynamic, CancellationToken, Task<T>> action, Func<NancyContext, bool> condition = null, string name = null)
        {
            AddRoute("DELETE", path, (args, ct) => Box(action((DynamicDictionary)args, ct)), condition, name);
        }
        public virtual void Get(string path, Func<dynamic, object> action, Func<NancyContext, bool> condition = null, string name = null)
        {
            AddRoute("GET", path, (args, ct) => Task.FromResult(action((DynamicDictionary)args)), condition, name);
        }

        public virtual void Get<T>(string path, Func<dynamic, T> action, Func<NancyContext, bool> condition = null, string name = null)
        {
            AddRoute("GET", path, (args, ct) => Task.FromResult((object)action((DynamicDictionary)args)), condition, name);
        }

        public virtual void Get(string path, Func<dynamic, Task<object>> action, Func<NancyContext, bool> condition = null, string name = null)
        {
            AddRoute("GET", path, (args, ct) => action((DynamicDictionary)args), condition, name);
        }

        public virtual void Get<T>(string path, Func<dynamic, Task<T>> action, Func<NancyContext, bool> condition = null, string name = null)
        {
            AddRoute("GET", path, (args, ct) => Box(action((DynamicDictionary)args)), condition, name);
        }

        public virtual void Get(string path, Func<dynamic, CancellationToken, Task<object>> action, Func<NancyContext, bool> condition = null, string name = null)
        {
            AddRoute("GET", path, (args, ct) => action((DynamicDictionary)args, ct), condition, name);
        }

        public virtual void Get<T>(string path, Func<dynamic, CancellationToken, Task<T>> action, Func<NancyContext, bool> condition = null, string name = null)
        {
            AddRoute("GET", path, (args, ct) => Box(action((DynamicDictionary)args, ct)), condition, name);
        }
        public virtual void Head(string path, Func<dynamic, object> action, Func<NancyContext, bool> condition = null, string name = null)
        {
            AddRoute("HEAD", path, (args, ct) => Task.FromResult(action((DynamicDictionary)args)), condition, name);
        }

        public virtual void Head<T>(string path, Func<dynamic, T> action, Func<NancyContext, bool> condition = null, string name = null)
        {
            AddRoute("HEAD", path, (args, ct) => Task.FromResult((object)action((DynamicDictionary)args)), condition, name);
        }

        public virtual void Head(string path, Func<dynamic, Task<object>> action, Func<NancyContext, bool> condition = null, string name = null)
        {
            AddRoute("HEAD", path, (args, ct) => action((DynamicDictionary)args), condition, name);
        }

        public virtual void Head<T>(string path, Func<dynamic, Task<T>> action, Func<NancyContext, bool> condition = null, string name = null)
        {
            AddRoute("HEAD", path, (args, ct) => Box(action((DynamicDictionary)args)), condition, name);
        }

        public virtual void Head(string path, Func<dynamic, CancellationToken, Task<object>> action, Func<NancyContext, bool> condition = null, string name = null)
        {
            AddRoute("HEAD", path, (args, ct) => action((DynamicDictionary)args, ct), condition, name);
        }

        public virtual void Head<T>(string path, Func<dynamic, CancellationToken, Task<T>> action, Func<NancyContext, bool> condition = null, string name = null)
        {
            AddRoute("HEAD", path, (args, ct) => Box(action((DynamicDictionary)args, ct)), condition, name);
        }
        public virtual void Options(string path, Func<dynamic, object> action, Func<NancyContext, bool> condition = null, string name = null)
        {
            AddRoute("OPTIONS", path, (args, ct) => Task.FromResult(action((DynamicDictionary)args)), condition, name);
        }

        public virtual void Options<T>(string path, Func<dynamic, T> action, Func<NancyContext, bool> condition = null, string name = null)
        {
            AddRoute("OPTIONS", path, (args, ct) => Task.FromResult((object)action((DynamicDictionary)args)), condition, name);
        }

        public virtual void Options(string path, Func<dynamic, Task<object>> action, Func<NancyContext, bool> condition = null, string name = null)
        {
            AddRoute("OPTIONS", path, (args, ct) => action((DynamicDictionary)args), condition, name);
        }

        public virtual void Options<T>(string path, Func<dynamic, Task<T>> action, Func<NancyContext, bool> condition = null, string name = null)
        {
            AddRoute("OPTIONS", path, (args, ct) => Box(action((DynamicDictionary)args)), condition, name);
        }

        public virtual void Options(string path, Func<dynamic, CancellationToken, Task<object>> action, Func<NancyContext, bool> condition = null, string name = null)
        {
            AddRoute("OPTIONS", path, (args, ct) => action((DynamicDictionary)args, ct), condition, name);
        }

        public virtual void Options<T>(string path, Func<dynamic, CancellationToken, Task<T>> action, Func<NancyContext, bool> condition = null, string name = null)
        {
            AddRoute("OPTIONS", path, (args, ct) => Box(action((DynamicDictionary)args, ct)), condition, name);
        }
        public virtual void Patch(string path, Func<dynamic, object> action, Func<NancyContext, bool> condition = null, string name = null)
        {
            AddRoute("PATCH", path, (args, ct) => Task.FromResult(action((DynamicDictionary)args)), condition, name);
        }

        public virtual void Patch<T>(string path, Func<dynamic, T> action, Func<NancyContext, bool> condition = null, string name = null)
        {
            AddRoute("PATCH", path, (args, ct) => Task.FromResult((object)action((DynamicDictionary)args)), condition, name);
        }

        public virtual void Patch(string path, Func<dynamic, Task<object>> action, Func<NancyContext, bool> condition = null, string name = null)
        {
            AddRoute("PATCH", path, (args, ct) => action((DynamicDictionary)args), condition, name);
        }

        public virtual void Patch<T>(string path, Func<dynamic, Task<T>> action, Func<NancyContext, bool> condition = null, string name = null)
        {
            AddRoute("PATCH", path, (args, ct) => Box(action((DynamicDictionary)args)), condition, name);
        }

        public virtual void Patch(string path, Func<dynamic, CancellationToken, Task<object>> action, Func<NancyContext, bool> condition = null, string name = null)
        {
            AddRoute("PATCH", path, (args, ct) => action((DynamicDictionary)args, ct), condition, name);
        }

        public virtual void Patch<T>(string path, Func<dynamic, CancellationToken, Task<T>> action, Func<NancyContext, bool> condition = null, string name = null)
        {
            AddRoute("PATCH", path, (args, ct) => Box(action((DynamicDictionary)args, ct)), condition, name);
        }
        public virtual void Post(string path, Func<dynamic, object> action, Func<NancyContext, bool> condition = null, string name = null)
        {
            AddRoute("POST", path, (args, ct) => Task.FromResult(action((DynamicDictionary)args)), condition, name);
        }

        public virtual void Post<T>(string path, Func<dynamic, T> action, Func<NancyContext, bool> condition = null, string name = null)
        {
            AddRoute("POST", path, (args, ct) => Task.FromResult((object)action((DynamicDictionary)args)), condition, name);
        }

        public virtual void Post(string path, Func<dynamic, Task<object>> action, Func<NancyContext, bool> condition = null, string name = null)
        {
            AddRoute("POST", path, (args, ct) => action((DynamicDictionary)args), condition, name);
        }

        public virtual void Post<T>(string path, Func<dynamic, Task<T>> action, Func<NancyContext, bool> condition = null, string name = null)
        {
            AddRoute("POST", path, (args, ct) => Box(action((DynamicDictionary)args)), condition, name);
        }

        public virtual void Post(string path, Func<dynamic, CancellationToken, Task<object>> action, Func<NancyContext, bool> condition = null, string name = null)
        {
            AddRoute("POST", path, (args, ct) => action((DynamicDictionary)args, ct), condition, name);
        }

        public virtual void Post<T>(string path, Func<dynamic, CancellationToken, Task<T>> action, Func<NancyContext, bool> condition = null, string name = null)
        {
            AddRoute("POST", path, (args, ct) => Box(action((DynamicDictionary)args, ct)), condition, name);
        }
        public virtual void Put(string path, Func<dynamic, object> action, Func<NancyContext, bool> condition = null, string name = null)
        {
            AddRoute("PUT", path, (args, ct) => Task.FromResult(action((DynamicDictionary)args)), condition, name);
        }

        public virtual void Put<T>(string path, Func<dynamic, T> action, Func<NancyContext, bool> condition = null, string name = null)
        {
            AddRoute("PUT", path, (args, ct) => Task.FromResult((object)action((DynamicDictionary)args)), condition, name);
        }

        public virtual void Put(string path, Func<dynamic, Task<object>> action, Func<NancyContext, bool> condition = null, string name = null)
        {
            AddRoute("PUT", path, (args, ct) => action((DynamicDictionary)args), condition, name);
        }

        public virtual void Put<T>(string path, Func<dynamic, Task<T>> action, Func<NancyContext, bool> condition = null, string name = null)
        {
            AddRoute("PUT", path, (args, ct) => Box(action((DynamicDictionary)args)), condition, name);
        }

        public virtual void Put(string path, Func<dynamic, CancellationToken, Task<object>> action, Func<NancyContext, bool> condition = null, string name = null)
        {
            AddRoute("PUT", path, (args, ct) => action((DynamicDictionary)args, ct), condition, name);
        }

        public virtual void Put<T>(string path, Func<dynamic, CancellationToken, Task<T>> action, Func<NancyContext, bool> condition = null, string name = null)
        {
            AddRoute("PUT", path, (args, ct) => Box(action((DynamicDictionary)args, ct)), condition, name);
        }

        private static async Task<object> Box<T>(Task<T> task)
        {
            return await task.ConfigureAwait(false);
        }

        private void AddRoute(string method, string path, Func<object, CancellationToken, Task<object>> action,
            Func<NancyContext, bool> condition, string name)
        {
            _routes.Add(new Route(method, GetFullPath(path), condition, name, action));
        }

        private string GetFullPath(string path)
        {
            var relativePath = (path ?? string.Empty).Trim('/');
            var parentPath = (ModulePath ?? string.Empty).Trim('/');
            if (parentPath.Length == 0)
                return "/" + relativePath;
            if (relativePath.Length == 0)
                return "/" + parentPath;
            return "/" + parentPath + "/" + relativePath;
        }
    }
}
