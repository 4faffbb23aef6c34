// Stand-in for Nancy 2.x: Request (method, url, headers, body, query, form, uploaded files) and
// HttpFile; a multipart/form-data body is split into files and form fields the way Nancy does.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using Nancy.IO;

namespace Nancy
{
    /// <summary>
    /// A file sent in a multipart/form-data body.
    /// </summary>
    public class HttpFile
    {
        public HttpFile(string contentType, string name, Stream value, string key)
        {
            ContentType = contentType;
            Name = name;
            Value = value;
            Key = key;
        }

        /// <summary>
        /// The content type of the part (as the client sent it).
        /// </summary>
        public string ContentType { get; private set; }

        /// <summary>
        /// The file name given by the client.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// The form field name of the part.
        /// </summary>
        public string Key { get; private set; }

        public Stream Value { get; private set; }
    }

    public class Request : IDisposable
    {
        private readonly List<HttpFile> _files = new List<HttpFile>();

        private dynamic _form = new DynamicDictionary();

        public Request(string method, string path, string scheme)
            : this(method, new Url { Path = path, Scheme = scheme })
        {
        }

        public Request(string method, Url url, RequestStream body = null, IDictionary<string, IEnumerable<string>> headers = null,
            string ip = null, string protocolVersion = null)
        {
            if (string.IsNullOrEmpty(method))
                throw new ArgumentOutOfRangeException("method");
            // Only the method and the url object are checked here, while Nancy also throws
            // ArgumentOutOfRangeException when url.Path is null or url.Scheme is empty.
            if (url == null)
                throw new ArgumentNullException("url");

            Method = method.ToUpperInvariant();
            Url = url;
            UserHostAddress = ip;
            ProtocolVersion = protocolVersion;
            Headers = new RequestHeaders(headers);
            Body = body ?? RequestStream.FromStream(new MemoryStream());
            Query = ParseQuery(url.Query);
            Cookies = ParseCookies(Headers["Cookie"]);
            // The method is left as sent, whereas Nancy turns a POST whose form carries a _method
            // field into a request with that method.
            ParseFormData();
        }

        public string Method { get; private set; }

        public Url Url { get; private set; }

        /// <summary>
        /// The decoded path below the application's base path.
        /// </summary>
        public string Path
        {
            get { return Url.Path; }
        }

        public RequestHeaders Headers { get; private set; }

        public RequestStream Body { get; private set; }

        /// <summary>
        /// Query string values, read as dynamic members.
        /// </summary>
        public dynamic Query { get; set; }

        /// <summary>
        /// Form fields of a url-encoded or multipart body, read as dynamic members.
        /// </summary>
        public dynamic Form
        {
            get { return _form; }
        }

        public IEnumerable<HttpFile> Files
        {
            get { return _files; }
        }

        public IDictionary<string, string> Cookies { get; private set; }

        public string UserHostAddress { get; private set; }

        public string ProtocolVersion { get; private set; }

        private static DynamicDictionary ParseQuery(string query)
        {
            var values = new DynamicDictionary();
            if (string.IsNullOrEmpty(query))
                return values;
            AddValues(values, HttpUtility.ParseQueryString(query.TrimStart('?')));
            return values;
        }

        private static void AddValues(DynamicDictionary values, NameValueCollection collection)
        {
            foreach (var key in collection.AllKeys.Where(k => k != null))
                values[key] = collection[key];
        }

        private static IDictionary<string, string> ParseCookies(IEnumerable<string> headers)
        {
            var cookies = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var pair in headers.SelectMany(h => h.Split(';')))
            {
                var separator = pair.IndexOf('=');
                if (separator <= 0)
                    continue;
                cookies[pair.Substring(0, separator).Trim()] = HttpUtility.UrlDecode(pair.Substring(separator + 1).Trim());
            }
            return cookies;
        }

        private void ParseFormData()
        {
            var contentType = Headers.ContentType;
            if (contentType == null)
                return;

            if (contentType.Matches("application/x-www-form-urlencoded"))
            {
                var position = Body.Position;
                Body.Position = 0;
                var text = new StreamReader(Body, Encoding.UTF8).ReadToEnd();
                Body.Position = position;
                var form = new DynamicDictionary();
                AddValues(form, HttpUtility.ParseQueryString(text));
                _form = form;
                return;
            }

            if (!contentType.Matches("multipart/form-data"))
                return;

            string boundary;
            if (!contentType.Parameters.TryGetValue("boundary", out boundary) || string.IsNullOrEmpty(boundary))
                return;

            var start = Body.Position;
            Body.Position = 0;
            var data = new MemoryStream();
            Body.CopyTo(data);
            Body.Position = start;

            var fields = new DynamicDictionary();
            foreach (var part in MultipartReader.Read(data.ToArray(), boundary.Trim('"')))
            {
                if (!string.IsNullOrEmpty(part.FileName))
                    _files.Add(new HttpFile(part.ContentType, part.FileName, new MemoryStream(part.Content, false), part.Name));
                else if (part.Name != null)
                    fields[part.Name] = Encoding.UTF8.GetString(part.Content);
            }
            _form = fields;
        }

        public void Dispose()
        {
            Body.Dispose();
        }

        /// <summary>
        /// Splits a multipart body at its boundaries into parts with their headers.
        /// </summary>
        private static class MultipartReader
        {
            internal sealed class Part
            {
                public string Name;
                public string FileName;
                public string ContentType;
                public byte[] Content;
            }

            public static IEnumerable<Part> Read(byte[] data, string boundary)
            {
                var delimiter = Encoding.ASCII.GetBytes("--" + boundary);
                var nextDelimiter = Encoding.ASCII.GetBytes("\r\n--" + boundary);
                var headerEnd = Encoding.ASCII.GetBytes("\r\n\r\n");

                var position = IndexOf(data, delimiter, 0);
                while (position >= 0)
                {
                    position += delimiter.Length;
                    if (position + 1 < data.Length && data[position] == '-' && data[position + 1] == '-')
                        yield break;
                    if (position + 1 < data.Length && data[position] == '\r' && data[position + 1] == '\n')
                        position += 2;

                    var headersEnd = IndexOf(data, headerEnd, position);
                    if (headersEnd < 0)
                        yield break;
                    var contentStart = headersEnd + headerEnd.Length;
                    var contentEnd = IndexOf(data, nextDelimiter, contentStart);
                    if (contentEnd < 0)
                        yield break;

                    var part = new Part { ContentType = "text/plain" };
                    var headers = Encoding.UTF8.GetString(data, position, headersEnd - position);
                    foreach (var line in headers.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        var separator = line.IndexOf(':');
                        if (separator <= 0)
                            continue;
                        var name = line.Substring(0, separator).Trim();
                        var value = line.Substring(separator + 1).Trim();
                        if (name.Equals("Content-Disposition", StringComparison.OrdinalIgnoreCase))
                        {
                            part.Name = GetParameter(value, "name");
                            part.FileName = GetParameter(value, "filename");
                        }
                        else if (name.Equals("Content-Type", StringComparison.OrdinalIgnoreCase))
                        {
                            part.ContentType = value;
                        }
                    }

                    part.Content = new byte[contentEnd - contentStart];
                    Buffer.BlockCopy(data, contentStart, part.Content, 0, part.Content.Length);
                    yield return part;

                    position = contentEnd + 2;
                }
            }

            private static string GetParameter(string header, string name)
            {
                foreach (var item in header.Split(';').Skip(1))
                {
                    var separator = item.IndexOf('=');
                    if (separator <= 0)
                        continue;
                    if (!item.Substring(0, separator).Trim().Equals(name, StringComparison.OrdinalIgnoreCase))
                        continue;
                    var value = item.Substring(separator + 1).Trim();
                    if (value.Length >= 2 && value[0] == '"' && value[value.Length - 1] == '"')
                        value = value.Substring(1, value.Length - 2);
                    return value;
                }
                return null;
            }

            private static int IndexOf(byte[] data, byte[] pattern, int start)
            {
                for (var i = start; i <= data.Length - pattern.Length; i++)
                {
                    var found = true;
                    for (var j = 0; j < pattern.Length; j++)
                    {
                        if (data[i + j] != pattern[j])
                        {
                            found = false;
                            break;
                        }
                    }
                    if (found)
                        return i;
                }
                return -1;
            }
        }
    }
}
