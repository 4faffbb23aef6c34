// Stand-in for Nancy 2.x: the engine that runs one request through the application pipelines,
// resolves the route (404 when no route has the path, 405 when only other methods do), builds the
// module from the container, runs the handler and turns its result into a response (a Response as
// it is; strings, status codes and stream writers through Response's conversions; anything else
// negotiated from the Accept header), sends errors through OnError and answers 500 when no hook
// handles them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Nancy.Bootstrapper;
using Nancy.Configuration;
using Nancy.Responses;
using Nancy.Responses.Negotiation;
using Nancy.Routing;

namespace Nancy
{
    /// <summary>
    /// This HandleRequest is synchronous and takes only the request. Nancy 2.x's
    /// INancyEngine.HandleRequest returns Task&lt;NancyContext&gt; and also takes a pre-request
    /// hook and a CancellationToken.
    /// </summary>
    public interface INancyEngine : IDisposable
    {
        /// <summary>
        /// Runs the request; the returned context carries the response.
        /// </summary>
        NancyContext HandleRequest(Request request);
    }

    /// <summary>
    /// A view that no location holds.
    /// </summary>
    public class ViewNotFoundException : Exception
    {
        public ViewNotFoundException(string viewName, IEnumerable<string> locationsInspected)
            : base("Unable to locate the requested view '" + viewName + "'. Locations tried: " + string.Join(", ", locationsInspected))
        {
            ViewName = viewName;
        }

        public string ViewName { get; private set; }
    }

    internal sealed class RouteCacheEntry
    {
        public Type ModuleType;
        public int Index;
        public string Method;
        public string Path;
        public RoutePattern Pattern;
        public Func<NancyContext, bool> Condition;
    }

    internal sealed class NancyEngine : INancyEngine
    {
        internal const string ErrorTraceKey = "ERROR_TRACE";

        internal const string ErrorExceptionKey = "ERROR_EXCEPTION";

        private static readonly string[] ViewExtensions = { ".html", ".htm", ".sshtml" };

        private readonly IList<RouteCacheEntry> _routes;

        private readonly IPipelines _pipelines;

        private readonly Func<Type, NancyContext, INancyModule> _moduleFactory;

        private readonly ISerializerFactory _serializerFactory;

        private readonly INancyEnvironment _environment;

        private readonly string _rootPath;

        public NancyEngine(IList<RouteCacheEntry> routes, IPipelines pipelines, Func<Type, NancyContext, INancyModule> moduleFactory,
            ISerializerFactory serializerFactory, INancyEnvironment environment, string rootPath)
        {
            _routes = routes;
            _pipelines = pipelines;
            _moduleFactory = moduleFactory;
            _serializerFactory = serializerFactory;
            _environment = environment;
            _rootPath = rootPath;
        }

        public NancyContext HandleRequest(Request request)
        {
            var context = new NancyContext { Request = request };
            try
            {
                var response = _pipelines.BeforeRequest.Invoke(context);
                context.Response = response ?? Dispatch(context);
                _pipelines.AfterRequest.Invoke(context);
            }
            catch (Exception ex)
            {
                InvokeOnError(context, _pipelines.OnError, ex);
            }

            HandleStatusCode(context);
            context.Trace.StatusCode = context.Response.StatusCode;
            context.Trace.ResponseContentType = context.Response.ContentType;
            return context;
        }

        private Response Dispatch(NancyContext context)
        {
            var request = context.Request;
            var segments = RoutePattern.Split(request.Path);

            var matches = new List<Tuple<RouteCacheEntry, DynamicDictionary, int>>();
            foreach (var entry in _routes)
            {
                DynamicDictionary parameters;
                int score;
                if (entry.Pattern.TryMatch(segments, out parameters, out score))
                    matches.Add(Tuple.Create(entry, parameters, score));
            }

            var method = request.Method;
            var forMethod = matches.Where(m => m.Item1.Method == method).ToList();
            if (forMethod.Count == 0 && method == "HEAD")
                forMethod = matches.Where(m => m.Item1.Method == "GET").ToList();
            forMethod = forMethod.Where(m => m.Item1.Condition == null || m.Item1.Condition(context)).ToList();

            // An OPTIONS request on a path that has only other methods falls into the 405 branch
            // here. Nancy answers such a request itself with an OK response and an Allow header
            // listing the path's methods.
            if (forMethod.Count == 0)
            {
                if (matches.Count == 0)
                    return new Response { StatusCode = HttpStatusCode.NotFound };
                var allowed = matches.Select(m => m.Item1.Method).Distinct().ToList();
                var notAllowed = new Response { StatusCode = HttpStatusCode.MethodNotAllowed };
                notAllowed.Headers["Allow"] = string.Join(", ", allowed);
                return notAllowed;
            }

            var best = forMethod.OrderByDescending(m => m.Item3).First();
            context.Parameters = best.Item2;

            var module = _moduleFactory(best.Item1.ModuleType, context);
            var route = module.Routes.ElementAt(best.Item1.Index);

            var response = module.Before.Invoke(context);
            if (response == null)
            {
                try
                {
                    // Blocks on the handler's task and passes CancellationToken.None, whereas
                    // Nancy 2.x awaits the route and passes the request's cancellation token.
                    var result = route.Invoke(best.Item2, CancellationToken.None).GetAwaiter().GetResult();
                    response = NegotiateResponse(result, context);
                }
                catch (Exception ex)
                {
                    var handled = (object)module.OnError.Invoke(context, ex);
                    if (handled == null)
                        throw;
                    response = NegotiateResponse(handled, context);
                }
            }

            context.Response = response;
            module.After.Invoke(context);

            if (method == "HEAD")
            {
                var head = context.Response;
                head.Contents = Response.NoBody;
            }

            var disposable = module as IDisposable;
            if (disposable != null)
                disposable.Dispose();

            return context.Response;
        }

        private void InvokeOnError(NancyContext context, ErrorPipeline pipeline, Exception ex)
        {
            try
            {
                var result = (object)pipeline.Invoke(context, ex);
                if (result == null)
                    throw new InvalidOperationException("Unhandled exception in the request", ex);
                context.Response = NegotiateResponse(result, context);
            }
            catch (Exception unhandled)
            {
                context.Response = new Response { StatusCode = HttpStatusCode.InternalServerError };
                context.Items[ErrorTraceKey] = (unhandled.InnerException ?? unhandled).ToString();
                context.Items[ErrorExceptionKey] = unhandled.InnerException ?? unhandled;
            }
        }

        #region Negotiation

        /// <summary>
        /// A route or error-hook result as a response.
        /// </summary>
        internal Response NegotiateResponse(object result, NancyContext context)
        {
            Response response;
            if (TryCastToResponse(result, out response))
                return response;

            var negotiationContext = result is Negotiator ? ((Negotiator)result).NegotiationContext : context.NegotiationContext;
            if (!(result is Negotiator))
                negotiationContext.DefaultModel = result;

            // This loop only ever produces a view (for a text/html match when ViewName is set) or
            // JSON. Nancy's negotiator also has an XML processor and adds a Vary: Accept header to
            // negotiated responses, which this code never sets.
            foreach (var accepted in AcceptedRanges(context))
            {
                var range = new MediaRange(accepted);
                if (!negotiationContext.PermissableMediaRanges.Any(p => p.Matches(range)))
                    continue;

                if (negotiationContext.ViewName != null && range.Matches("text/html"))
                {
                    response = RenderView(negotiationContext);
                    break;
                }

                if (IsJsonRange(range))
                {
                    var mediaRange = range.IsWildcard || ((MediaType)range.Subtype).IsWildcard ? new MediaRange("application/json") : range;
                    var serializer = _serializerFactory.GetSerializer(mediaRange);
                    if (serializer == null)
                        continue;
                    response = new JsonResponse((object)negotiationContext.GetModelForMediaRange(mediaRange), serializer, _environment);
                    break;
                }
            }

            if (response == null)
                return new Response { StatusCode = HttpStatusCode.NotAcceptable };

            if (negotiationContext.StatusCode.HasValue)
                response.StatusCode = negotiationContext.StatusCode.Value;
            if (negotiationContext.ReasonPhrase != null)
                response.ReasonPhrase = negotiationContext.ReasonPhrase;
            foreach (var header in negotiationContext.Headers)
                response.WithHeader(header.Key, header.Value);
            return response;
        }

        private static IEnumerable<string> AcceptedRanges(NancyContext context)
        {
            var accept = context.Request.Headers.Accept.Where(a => a.Item2 > 0).Select(a => a.Item1).ToList();
            return accept.Count == 0 ? new[] { "*/*" } : (IEnumerable<string>)accept;
        }

        private static bool IsJsonRange(MediaRange range)
        {
            if (range.IsWildcard)
                return true;
            string type = range.Type;
            string subtype = range.Subtype;
            if (type != "application" && type != "text")
                return false;
            return range.Subtype.IsWildcard && type == "application" || subtype == "json" || subtype.EndsWith("+json");
        }

        private static bool TryCastToResponse(object result, out Response response)
        {
            response = result as Response;
            if (response != null)
                return true;
            if (result == null)
                return false;

            if (result is string)
                response = (string)result;
            else if (result is HttpStatusCode)
                response = (HttpStatusCode)result;
            else if (result is int)
                response = (int)result;
            else if (result is Action<Stream>)
                response = (Action<Stream>)result;
            else
            {
                var conversion = result.GetType()
                    .GetMethods(BindingFlags.Public | BindingFlags.Static)
                    .FirstOrDefault(m => m.Name == "op_Implicit" && m.ReturnType == typeof(Response));
                if (conversion != null)
                    response = (Response)conversion.Invoke(null, new[] { result });
            }
            return response != null;
        }

        private Response RenderView(NegotiationContext negotiationContext)
        {
            var name = negotiationContext.ViewName;
            var folders = new List<string>();
            if (!string.IsNullOrEmpty(negotiationContext.ModuleName))
            {
                // The search covers views/ModuleName, ModuleName, views and the root, and
                // ModulePath is never used. Nancy's default view location conventions also try
                // folders named after the module path.
                folders.Add(Path.Combine("views", negotiationContext.ModuleName));
                folders.Add(negotiationContext.ModuleName);
            }
            folders.Add("views");
            folders.Add(string.Empty);

            var tried = new List<string>();
            foreach (var folder in folders)
            {
                foreach (var extension in ViewExtensions)
                {
                    var relative = Path.Combine(folder, name + extension);
                    tried.Add(relative);
                    var file = FindFileIgnoringCase(_rootPath, relative);
                    if (file == null)
                        continue;
                    // The file's text is sent unchanged and the model is not used. Nancy hands the
                    // view and model to a view engine, such as the Super Simple View Engine, which
                    // renders the view's @Model tokens.
                    var html = File.ReadAllText(file);
                    return new TextResponse(html, "text/html");
                }
            }

            throw new ViewNotFoundException(name, tried);
        }

        private static string FindFileIgnoringCase(string root, string relative)
        {
            var current = root;
            foreach (var part in relative.Split(new[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (!Directory.Exists(current))
                    return null;
                var next = Directory.EnumerateFileSystemEntries(current)
                    .FirstOrDefault(e => string.Equals(Path.GetFileName(e), part, StringComparison.OrdinalIgnoreCase));
                if (next == null)
                    return null;
                current = next;
            }
            return File.Exists(current) ? current : null;
        }

        #endregion

        /// <summary>
        /// A 404 or 500 without a body gets Nancy's error body: JSON when the client asks for JSON,
        /// an HTML page otherwise.
        /// </summary>
        private void HandleStatusCode(NancyContext context)
        {
            var response = context.Response;
            if (response == null)
            {
                context.Response = response = new Response { StatusCode = HttpStatusCode.InternalServerError };
            }

            if ((response.StatusCode != HttpStatusCode.NotFound && response.StatusCode != HttpStatusCode.InternalServerError) ||
                response.Contents != Response.NoBody)
                return;

            var message = response.StatusCode == HttpStatusCode.NotFound
                ? "The resource you have requested cannot be found."
                : "An error occurred while processing the request.";

            var wantsJson = AcceptedRanges(context).Select(r => new MediaRange(r)).FirstOrDefault();
            if (wantsJson != null && !wantsJson.IsWildcard && IsJsonRange(wantsJson))
            {
                var serializer = _serializerFactory.GetSerializer("application/json");
                if (serializer != null)
                {
                    var error = new ErrorResult { StatusCode = (int)response.StatusCode, Message = message };
                    var json = new JsonResponse(error, serializer, _environment);
                    response.Contents = json.Contents;
                    response.ContentType = json.ContentType;
                    return;
                }
            }

            var title = (int)response.StatusCode + " - " + (response.StatusCode == HttpStatusCode.NotFound ? "Not Found" : "Internal Server Error");
            var page = new TextResponse("<!DOCTYPE html><html><head><title>" + title + "</title></head><body><h1>" + title +
                                        "</h1><p>" + message + "</p></body></html>", "text/html");
            response.Contents = page.Contents;
            response.ContentType = page.ContentType;
        }

        /// <summary>
        /// The JSON body of an error answer.
        /// </summary>
        public sealed class ErrorResult
        {
            public int StatusCode { get; set; }

            public string Message { get; set; }
        }

        public void Dispose()
        {
        }
    }
}
