// Stand-in for Nancy 2.x (Nancy.Responses): text, JSON and stream responses.
using System;
using System.IO;
using System.Text;
using Nancy.Configuration;

namespace Nancy.Responses
{
    /// <summary>
    /// A text body in the given content type (text/plain unless told otherwise) and encoding.
    /// </summary>
    public class TextResponse : Response
    {
        public TextResponse(string contents, string contentType = null, Encoding encoding = null)
        {
            encoding = encoding ?? new UTF8Encoding(false);
            ContentType = (contentType ?? "text/plain") + "; charset=" + encoding.WebName;
            StatusCode = HttpStatusCode.OK;
            Contents = stream =>
            {
                if (string.IsNullOrEmpty(contents))
                    return;
                var bytes = encoding.GetBytes(contents);
                stream.Write(bytes, 0, bytes.Length);
            };
        }

        public TextResponse(HttpStatusCode statusCode = HttpStatusCode.OK, string contents = null, Encoding encoding = null)
            : this(contents, "text/plain", encoding)
        {
            StatusCode = statusCode;
        }
    }

    /// <summary>
    /// A model written as JSON by the serializer picked for application/json.
    /// </summary>
    public class JsonResponse<TModel> : Response
    {
        public JsonResponse(TModel model, ISerializer serializer, INancyEnvironment environment)
        {
            if (serializer == null)
                throw new InvalidOperationException("JSON serializer not set");
            ContentType = "application/json; charset=utf-8";
            StatusCode = HttpStatusCode.OK;
            Contents = model == null ? NoBody : stream => serializer.Serialize("application/json", model, stream);
        }
    }

    public class JsonResponse : JsonResponse<object>
    {
        public JsonResponse(object model, ISerializer serializer, INancyEnvironment environment)
            : base(model, serializer, environment)
        {
        }
    }

    /// <summary>
    /// A body copied from a stream that the source gives when the response is written; the source
    /// stream is closed afterwards.
    /// </summary>
    public class StreamResponse : Response
    {
        public StreamResponse(Func<Stream> source, string contentType)
        {
            ContentType = contentType;
            StatusCode = HttpStatusCode.OK;
            Contents = stream =>
            {
                using (var sourceStream = source())
                {
                    if (sourceStream == null)
                        return;
                    if (sourceStream.CanSeek)
                        sourceStream.Position = 0;
                    sourceStream.CopyTo(stream);
                }
            };
        }
    }
}
