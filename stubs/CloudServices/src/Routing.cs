// Stand-in for the cloud services the host calls: requests, responses and the route table that
// each area file (src/Areas/*.cs) fills.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CloudServices
{
    /// <summary>
    /// One area of the cloud (Antares, agent SDK, quotas, ...). Every public class of this assembly
    /// that implements it is created once and registers its routes when the server starts.
    /// </summary>
    public interface ICloudArea
    {
        /// <summary>
        /// Name of the area, also the name of the file its received requests are kept in.
        /// </summary>
        string Name { get; }

        void Register(RouteTable routes, CloudServer server);
    }

    public class CloudRequest
    {
        public string Area { get; set; }
        public string Method { get; set; }
        /// <summary>
        /// The path without its leading slash and query, unescaped, e.g. "agent-sdk/v1/auth".
        /// </summary>
        public string Path { get; set; }
        [JsonIgnore]
        public NameValueCollection Query { get; set; }
        public Dictionary<string, string> Headers { get; set; }
        public string Body { get; set; }
        /// <summary>
        /// The body as received (binary bodies such as DIME messages are read from here).
        /// </summary>
        [JsonIgnore]
        public byte[] RawBody { get; set; }
        public DateTime ReceivedUtc { get; set; }
        [JsonIgnore]
        public Dictionary<string, string> RouteValues { get; set; }

        public string Header(string name)
        {
            string value;
            return Headers != null && Headers.TryGetValue(name.ToLowerInvariant(), out value) ? value : null;
        }

        public JObject BodyAsObject()
        {
            return string.IsNullOrWhiteSpace(Body) ? new JObject() : JObject.Parse(Body);
        }
    }

    public class CloudResponse
    {
        public int Status { get; set; } = 200;
        public string ContentType { get; set; } = "application/json; charset=utf-8";
        public string Body { get; set; } = string.Empty;
        /// <summary>
        /// A binary body (such as a DIME message); when set it is sent instead of <see cref="Body"/>.
        /// </summary>
        public byte[] RawBody { get; set; }

        public static CloudResponse Json(string json, int status = 200)
        {
            return new CloudResponse { Status = status, Body = json };
        }

        public static CloudResponse Json(object value, int status = 200)
        {
            return new CloudResponse { Status = status, Body = JsonConvert.SerializeObject(value) };
        }

        public static CloudResponse Text(string text, string contentType, int status = 200)
        {
            return new CloudResponse { Status = status, ContentType = contentType, Body = text };
        }

        /// <summary>
        /// {"errors":[{"errorCode":..,"errorMessage":..}]} with the given status.
        /// </summary>
        public static CloudResponse Error(int status, string code, string message)
        {
            return Json(new { errors = new[] { new { errorCode = code, errorMessage = message } } }, status);
        }

        public static CloudResponse NoContent()
        {
            return new CloudResponse { Status = 204, ContentType = null };
        }
    }

    /// <summary>
    /// Routes are matched in the order they were added: method, then path segments, case-insensitive;
    /// "{name}" takes one segment and "{*name}" the rest of the path.
    /// </summary>
    public class RouteTable
    {
        private readonly List<Route> _routes = new List<Route>();

        public void Add(ICloudArea area, string method, string pattern, Func<CloudRequest, CloudResponse> handler)
        {
            _routes.Add(new Route { Area = area.Name, Method = method.ToUpperInvariant(), Segments = Split(pattern), Handler = handler });
        }

        internal Route Match(string method, string path, out Dictionary<string, string> values, out bool pathMatched)
        {
            string[] segments = Split(path);
            pathMatched = false;
            values = null;
            foreach (Route route in _routes)
            {
                Dictionary<string, string> found = route.Match(segments);
                if (found == null)
                    continue;
                pathMatched = true;
                if (route.Method == method.ToUpperInvariant())
                {
                    values = found;
                    return route;
                }
            }
            return null;
        }

        private static string[] Split(string path)
        {
            return path.Trim('/').Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
        }

        internal class Route
        {
            public string Area;
            public string Method;
            public string[] Segments;
            public Func<CloudRequest, CloudResponse> Handler;

            public Dictionary<string, string> Match(string[] path)
            {
                Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                for (int i = 0; i < Segments.Length; i++)
                {
                    string segment = Segments[i];
                    if (segment.StartsWith("{*", StringComparison.Ordinal))
                    {
                        values[segment.Substring(2, segment.Length - 3)] = string.Join("/", path.Skip(i));
                        return values;
                    }
                    if (i >= path.Length)
                        return null;
                    if (segment.StartsWith("{", StringComparison.Ordinal))
                        values[segment.Substring(1, segment.Length - 2)] = path[i];
                    else if (!string.Equals(segment, path[i], StringComparison.OrdinalIgnoreCase))
                        return null;
                }
                return path.Length == Segments.Length ? values : null;
            }
        }
    }
}
