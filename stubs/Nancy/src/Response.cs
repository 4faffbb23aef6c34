// Stand-in for Nancy 2.x: Response (status, content type, headers and the body writer) with its
// implicit conversions from status codes, strings and stream writers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Nancy
{
    public class Response : IDisposable
    {
        /// <summary>
        /// The body writer of a response without content.
        /// </summary>
        public static readonly Action<Stream> NoBody = stream => { };

        private string _contentType;

        public Response()
        {
            Contents = NoBody;
            ContentType = "text/html";
            Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            StatusCode = HttpStatusCode.OK;
        }

        /// <summary>
        /// The Content-Type of the response; a Content-Type entry in <see cref="Headers"/> is the
        /// same thing.
        /// </summary>
        public string ContentType
        {
            get
            {
                string header;
                return Headers != null && Headers.TryGetValue("Content-Type", out header) ? header : _contentType;
            }
            set
            {
                _contentType = value;
                if (Headers != null && Headers.ContainsKey("Content-Type"))
                    Headers["Content-Type"] = value;
            }
        }

        /// <summary>
        /// Writes the body to the given stream; may be called more than once (the body is built
        /// anew each time).
        /// </summary>
        public Action<Stream> Contents { get; set; }

        public IDictionary<string, string> Headers { get; set; }

        public HttpStatusCode StatusCode { get; set; }

        public string ReasonPhrase { get; set; }

        public static implicit operator Response(HttpStatusCode statusCode)
        {
            return new Response { StatusCode = statusCode };
        }

        public static implicit operator Response(int statusCode)
        {
            return new Response { StatusCode = (HttpStatusCode)statusCode };
        }

        public static implicit operator Response(string contents)
        {
            return new Response { Contents = GetStringContents(contents), ContentType = "text/html", StatusCode = HttpStatusCode.OK };
        }

        public static implicit operator Response(Action<Stream> streamFactory)
        {
            return new Response { Contents = streamFactory };
        }

        /// <summary>
        /// A body writer that writes the text as UTF-8 (no byte order mark).
        /// </summary>
        protected static Action<Stream> GetStringContents(string contents)
        {
            return stream =>
            {
                if (string.IsNullOrEmpty(contents))
                    return;
                var bytes = new UTF8Encoding(false).GetBytes(contents);
                stream.Write(bytes, 0, bytes.Length);
            };
        }

        public virtual void Dispose()
        {
        }
    }

    public static class ResponseExtensions
    {
        /// <summary>
        /// Marks the response as a download under the file name (Content-Disposition: attachment).
        /// </summary>
        public static Response AsAttachment(this Response response, string fileName = null, string contentType = null)
        {
            var actualFileName = fileName;
            if (actualFileName == null)
            {
                var stream = response as Nancy.Responses.StreamResponse;
                if (stream == null)
                    throw new ArgumentException("fileName cannot be null when the response is not a file response.", "fileName");
            }

            if (!string.IsNullOrEmpty(contentType))
                response.ContentType = contentType;

            return response.WithHeader("Content-Disposition", "attachment; filename=" + actualFileName);
        }

        public static Response WithHeader(this Response response, string header, string value)
        {
            if (header.Equals("Content-Type", StringComparison.OrdinalIgnoreCase))
            {
                response.ContentType = value;
                return response;
            }
            response.Headers[header] = value;
            return response;
        }

        public static Response WithStatusCode(this Response response, HttpStatusCode statusCode)
        {
            response.StatusCode = statusCode;
            return response;
        }

        public static Response WithStatusCode(this Response response, int statusCode)
        {
            response.StatusCode = (HttpStatusCode)statusCode;
            return response;
        }

        public static Response WithContentType(this Response response, string contentType)
        {
            response.ContentType = contentType;
            return response;
        }
    }
}
