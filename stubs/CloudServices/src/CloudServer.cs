// Stand-in for the cloud services the host calls: the loopback HTTP server shared by every area.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace CloudServices
{
    /// <summary>
    /// Serves http://127.0.0.1:port/ from a data folder. Every request that matches a route is kept:
    /// in <see cref="Received"/> and as one JSON line in DATA/received/AREA.jsonl.
    /// </summary>
    public class CloudServer : IDisposable
    {
        private static readonly Encoding Utf8 = new UTF8Encoding(false);
        private readonly RouteTable _routes = new RouteTable();
        private readonly object _receivedFileSync = new object();
        private HttpListener _listener;
        private Thread _thread;

        public CloudServer(string dataFolder)
        {
            DataFolder = Path.GetFullPath(dataFolder);
            foreach (Type type in typeof(CloudServer).Assembly.GetTypes()
                         .Where(t => typeof(ICloudArea).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface))
            {
                ((ICloudArea)Activator.CreateInstance(type)).Register(_routes, this);
            }
        }

        public string DataFolder { get; }

        public int Port { get; private set; }

        /// <summary>
        /// "http://127.0.0.1:port/", with the trailing slash.
        /// </summary>
        public string BaseAddress => "http://127.0.0.1:" + Port + "/";

        public ConcurrentQueue<CloudRequest> Received { get; } = new ConcurrentQueue<CloudRequest>();

        /// <summary>
        /// A path under the data folder; null when the parts would lead out of it.
        /// </summary>
        public string DataPath(params string[] parts)
        {
            string path = Path.GetFullPath(Path.Combine(new[] { DataFolder }.Concat(parts).ToArray()));
            return path.StartsWith(DataFolder + Path.DirectorySeparatorChar, StringComparison.Ordinal) ? path : null;
        }

        /// <summary>
        /// Text of a data file with "{self}" replaced by <see cref="BaseAddress"/>; null when missing.
        /// </summary>
        public string ReadData(params string[] parts)
        {
            string path = DataPath(parts);
            return path != null && File.Exists(path) ? File.ReadAllText(path, Utf8).Replace("{self}", BaseAddress) : null;
        }

        public void WriteData(string text, params string[] parts)
        {
            string path = DataPath(parts);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text, Utf8);
        }

        /// <summary>
        /// Listens on 127.0.0.1; port 0 takes a free one.
        /// </summary>
        public void Start(int port)
        {
            Port = port != 0 ? port : FreePort();
            _listener = new HttpListener();
            _listener.Prefixes.Add(BaseAddress);
            _listener.Start();
            _thread = new Thread(Listen) { IsBackground = true, Name = "CloudServices" };
            _thread.Start();
        }

        private static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private void Listen()
        {
            while (_listener != null && _listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Serve(context));
            }
        }

        private void Serve(HttpListenerContext context)
        {
            CloudResponse response;
            try
            {
                CloudRequest request = new CloudRequest
                {
                    Method = context.Request.HttpMethod,
                    Path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath.TrimStart('/')),
                    Query = context.Request.QueryString,
                    Headers = context.Request.Headers.AllKeys.ToDictionary(k => k.ToLowerInvariant(), k => context.Request.Headers[k]),
                    ReceivedUtc = DateTime.UtcNow
                };
                using (MemoryStream raw = new MemoryStream())
                {
                    context.Request.InputStream.CopyTo(raw);
                    request.RawBody = raw.ToArray();
                }
                using (StreamReader reader = new StreamReader(new MemoryStream(request.RawBody), context.Request.ContentEncoding ?? Utf8))
                    request.Body = reader.ReadToEnd();

                Dictionary<string, string> values;
                bool pathMatched;
                RouteTable.Route route = _routes.Match(request.Method, request.Path, out values, out pathMatched);
                if (route == null)
                {
                    response = pathMatched
                        ? CloudResponse.Error(405, "405", "Method not allowed")
                        : CloudResponse.Error(404, "404", "No route for " + request.Path);
                }
                else
                {
                    request.Area = route.Area;
                    request.RouteValues = values;
                    Keep(request);
                    response = route.Handler(request);
                }
            }
            catch (Exception e)
            {
                response = CloudResponse.Error(500, "500", e.Message);
            }

            try
            {
                context.Response.StatusCode = response.Status;
                if (response.ContentType != null)
                    context.Response.ContentType = response.ContentType;
                byte[] body = response.RawBody ?? Utf8.GetBytes(response.Body ?? string.Empty);
                context.Response.ContentLength64 = body.Length;
                if (body.Length > 0)
                    context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
            catch (Exception)
            {
                // The client went away.
            }
        }

        private void Keep(CloudRequest request)
        {
            Received.Enqueue(request);
            lock (_receivedFileSync)
            {
                string path = DataPath("received", request.Area + ".jsonl");
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.AppendAllText(path, JsonConvert.SerializeObject(request) + "\n", Utf8);
            }
        }

        public void Dispose()
        {
            HttpListener listener = _listener;
            _listener = null;
            if (listener != null && listener.IsListening)
            {
                listener.Stop();
                listener.Close();
            }
        }
    }
}
