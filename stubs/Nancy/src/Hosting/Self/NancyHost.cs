// Stand-in for Nancy.Hosting.Self 2.x: NancyHost, serving the application over HttpListener (Mono's
// on Linux), and HostConfiguration. The bootstrapper is the application's own, found in its
// assemblies, unless one is given.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using Nancy.Bootstrapper;
using Nancy.IO;

namespace Nancy.Hosting.Self
{
    public class UrlReservations
    {
        public UrlReservations()
        {
            CreateAutomatically = false;
            User = "Everyone";
        }

        public bool CreateAutomatically { get; set; }

        public string User { get; set; }
    }

    public sealed class HostConfiguration
    {
        public HostConfiguration()
        {
            RewriteLocalhost = true;
            UrlReservations = new UrlReservations();
            AllowChunkedEncoding = true;
            UnhandledExceptionCallback = e => Debug.Write(string.Format("---\n{0}\n---\n", e));
        }

        /// <summary>
        /// Listen on every address ("+") when a base URI names "localhost", as Nancy does.
        /// </summary>
        public bool RewriteLocalhost { get; set; }

        public UrlReservations UrlReservations { get; set; }

        public bool AllowChunkedEncoding { get; set; }

        public Action<Exception> UnhandledExceptionCallback { get; set; }
    }

    public class NancyHost : IDisposable
    {
        private readonly IList<Uri> _baseUris;

        private readonly INancyBootstrapper _bootstrapper;

        private readonly HostConfiguration _configuration;

        private readonly INancyEngine _engine;

        private HttpListener _listener;

        public NancyHost(params Uri[] baseUris)
            : this(NancyBootstrapperLocator.Bootstrapper, new HostConfiguration(), baseUris)
        {
        }

        public NancyHost(HostConfiguration configuration, params Uri[] baseUris)
            : this(NancyBootstrapperLocator.Bootstrapper, configuration, baseUris)
        {
        }

        public NancyHost(INancyBootstrapper bootstrapper, params Uri[] baseUris)
            : this(bootstrapper, new HostConfiguration(), baseUris)
        {
        }

        public NancyHost(Uri baseUri, INancyBootstrapper bootstrapper)
            : this(bootstrapper, new HostConfiguration(), baseUri)
        {
        }

        public NancyHost(Uri baseUri, INancyBootstrapper bootstrapper, HostConfiguration configuration)
            : this(bootstrapper, configuration, baseUri)
        {
        }

        public NancyHost(INancyBootstrapper bootstrapper, HostConfiguration configuration, params Uri[] baseUris)
        {
            if (bootstrapper == null)
                throw new ArgumentNullException("bootstrapper");
            if (baseUris == null || baseUris.Length == 0)
                throw new ArgumentException("At least one base URI is needed.", "baseUris");

            _bootstrapper = bootstrapper;
            _configuration = configuration ?? new HostConfiguration();
            _baseUris = baseUris;

            bootstrapper.Initialise();
            _engine = bootstrapper.GetEngine();
        }

        /// <summary>
        /// Starts listening on the base URIs.
        /// </summary>
        public void Start()
        {
            // The stub never reads UrlReservations. If a prefix may not be registered,
            // listener.Start throws here. Nancy, with CreateAutomatically set, instead tries to
            // add the URL reservation with netsh and starts again.
            var listener = new HttpListener();
            foreach (var prefix in GetPrefixes())
                listener.Prefixes.Add(prefix);
            listener.Start();
            _listener = listener;

            try
            {
                listener.BeginGetContext(GotCallback, listener);
            }
            catch (Exception e)
            {
                _configuration.UnhandledExceptionCallback.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Stops listening; requests being answered are finished.
        /// </summary>
        public void Stop()
        {
            var listener = _listener;
            _listener = null;
            if (listener != null && listener.IsListening)
            {
                listener.Stop();
                listener.Close();
            }
        }

        public void Dispose()
        {
            Stop();
            _bootstrapper.Dispose();
        }

        private IEnumerable<string> GetPrefixes()
        {
            foreach (var baseUri in _baseUris)
            {
                var prefix = new UriBuilder(baseUri).ToString();
                if (!prefix.EndsWith("/"))
                    prefix += "/";
                if (_configuration.RewriteLocalhost && baseUri.Host.Equals("localhost", StringComparison.OrdinalIgnoreCase))
                    prefix = prefix.Replace("://localhost", "://+");
                yield return prefix;
            }
        }

        private void GotCallback(IAsyncResult ar)
        {
            var listener = (HttpListener)ar.AsyncState;
            HttpListenerContext context;
            try
            {
                context = listener.EndGetContext(ar);
            }
            catch (Exception e)
            {
                if (listener.IsListening)
                {
                    _configuration.UnhandledExceptionCallback.Invoke(e);
                    TryListen(listener);
                }
                return;
            }

            TryListen(listener);
            Process(context);
        }

        private void TryListen(HttpListener listener)
        {
            try
            {
                if (listener.IsListening)
                    listener.BeginGetContext(GotCallback, listener);
            }
            catch (Exception e)
            {
                if (listener.IsListening)
                    _configuration.UnhandledExceptionCallback.Invoke(e);
            }
        }

        private void Process(HttpListenerContext ctx)
        {
            try
            {
                var nancyRequest = ConvertRequest(ctx.Request);
                using (var nancyContext = _engine.HandleRequest(nancyRequest))
                {
                    WriteResponse(nancyContext.Response, ctx.Response, nancyRequest.Method == "HEAD");
                }
            }
            catch (Exception e)
            {
                _configuration.UnhandledExceptionCallback.Invoke(e);
                try
                {
                    ctx.Response.StatusCode = (int)HttpStatusCode.InternalServerError;
                    ctx.Response.Close();
                }
                catch (Exception)
                {
                    // The connection is gone.
                }
            }
        }

        private Uri GetBaseUri(Uri requestUri)
        {
            var path = requestUri.AbsolutePath;
            var match = _baseUris
                .Where(b => b.Port == requestUri.Port && b.Scheme.Equals(requestUri.Scheme, StringComparison.OrdinalIgnoreCase))
                .Where(b => path.StartsWith(b.AbsolutePath.TrimEnd('/'), StringComparison.OrdinalIgnoreCase))
                .OrderByDescending(b => b.AbsolutePath.Length)
                .FirstOrDefault();
            return match ?? new Uri(requestUri.GetLeftPart(UriPartial.Authority));
        }

        private Request ConvertRequest(HttpListenerRequest request)
        {
            var baseUri = GetBaseUri(request.Url);
            var basePath = baseUri.AbsolutePath.TrimEnd('/');

            var raw = request.RawUrl ?? request.Url.PathAndQuery;
            if (raw.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || raw.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                raw = new Uri(raw).PathAndQuery;
            var queryStart = raw.IndexOf('?');
            var rawPath = queryStart < 0 ? raw : raw.Substring(0, queryStart);
            if (basePath.Length > 0 && rawPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                rawPath = rawPath.Substring(basePath.Length);
            if (!rawPath.StartsWith("/"))
                rawPath = "/" + rawPath;

            var url = new Url
            {
                Scheme = request.Url.Scheme,
                HostName = request.Url.Host,
                Port = request.Url.IsDefaultPort ? (int?)null : request.Url.Port,
                BasePath = basePath,
                Path = HttpUtility.UrlDecode(rawPath),
                Query = request.Url.Query
            };

            var headers = new Dictionary<string, IEnumerable<string>>(StringComparer.OrdinalIgnoreCase);
            foreach (var key in request.Headers.AllKeys)
                headers[key] = request.Headers.GetValues(key) ?? new string[0];

            var body = request.HasEntityBody
                ? RequestStream.FromStream(request.InputStream, request.ContentLength64, true)
                : RequestStream.FromStream(new MemoryStream());

            var ip = request.RemoteEndPoint == null ? null : request.RemoteEndPoint.Address.ToString();
            return new Request(request.HttpMethod, url, body, headers, ip, request.ProtocolVersion.ToString());
        }

        private void WriteResponse(Response nancyResponse, HttpListenerResponse response, bool headRequest)
        {
            response.StatusCode = (int)nancyResponse.StatusCode;
            if (!string.IsNullOrEmpty(nancyResponse.ReasonPhrase))
                response.StatusDescription = new string(nancyResponse.ReasonPhrase.Select(c => char.IsControl(c) ? ' ' : c).ToArray());

            foreach (var header in nancyResponse.Headers)
            {
                if (header.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase) ||
                    header.Key.Equals("Content-Length", StringComparison.OrdinalIgnoreCase) ||
                    header.Key.Equals("Transfer-Encoding", StringComparison.OrdinalIgnoreCase))
                    continue;
                response.AddHeader(header.Key, header.Value);
            }

            if (nancyResponse.ContentType != null)
                response.ContentType = nancyResponse.ContentType;

            byte[] body;
            using (var buffer = new MemoryStream())
            {
                nancyResponse.Contents.Invoke(buffer);
                body = buffer.ToArray();
            }

            // Every body is buffered whole in memory and sent with a Content-Length.
            // AllowChunkedEncoding is never read, whereas Nancy can send the body chunked when
            // that setting is true.
            if (!headRequest)
            {
                response.ContentLength64 = body.Length;
                response.OutputStream.Write(body, 0, body.Length);
            }
            response.Close();
        }
    }
}
