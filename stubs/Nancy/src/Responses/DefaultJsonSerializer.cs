// Stand-in for Nancy 2.x's JSON serializer, written over Newtonsoft.Json the way
// Nancy.Serialization.JsonNet does: a Newtonsoft JsonSerializer registered in the application
// container is used as it is; without one, property names are camel-cased as Nancy does by default.
using System.Collections.Generic;
using System.IO;
using System.Text;
using Nancy.Responses.Negotiation;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Nancy.Responses
{
    public class DefaultJsonSerializer : ISerializer
    {
        private readonly JsonSerializer _serializer;

        public DefaultJsonSerializer()
            : this(null)
        {
        }

        public DefaultJsonSerializer(JsonSerializer serializer)
        {
            _serializer = serializer ?? JsonSerializer.Create(new JsonSerializerSettings
            {
                ContractResolver = new CamelCasePropertyNamesContractResolver()
            });
        }

        public IEnumerable<string> Extensions
        {
            get { yield return "json"; }
        }

        /// <summary>
        /// application/json, text/json and any "+json" type.
        /// </summary>
        public bool CanSerialize(MediaRange mediaRange)
        {
            if (mediaRange == null || mediaRange.IsWildcard)
                return false;
            string type = mediaRange.Type;
            string subtype = mediaRange.Subtype;
            // This check compares type and subtype case-sensitively. It also accepts
            // text/...+json, application/javascript and application/x-javascript. Nancy's
            // DefaultJsonSerializer ignores case and accepts only application/json,
            // application/json-..., text/json and application/vnd...+json.
            return (type == "application" || type == "text") &&
                   (subtype == "json" || subtype.EndsWith("+json") || subtype == "x-javascript" || subtype == "javascript");
        }

        public void Serialize<TModel>(MediaRange mediaRange, TModel model, Stream outputStream)
        {
            var writer = new StreamWriter(new UnclosableStream(outputStream), new UTF8Encoding(false));
            using (var jsonWriter = new JsonTextWriter(writer))
            {
                _serializer.Serialize(jsonWriter, model);
                jsonWriter.Flush();
            }
        }

        /// <summary>
        /// Keeps the output stream open when the writers over it are closed.
        /// </summary>
        private sealed class UnclosableStream : Stream
        {
            private readonly Stream _inner;

            public UnclosableStream(Stream inner)
            {
                _inner = inner;
            }

            public override bool CanRead { get { return false; } }

            public override bool CanSeek { get { return false; } }

            public override bool CanWrite { get { return true; } }

            public override long Length { get { return _inner.Length; } }

            public override long Position
            {
                get { return _inner.Position; }
                set { throw new System.NotSupportedException(); }
            }

            public override void Flush()
            {
                _inner.Flush();
            }

            public override int Read(byte[] buffer, int offset, int count)
            {
                throw new System.NotSupportedException();
            }

            public override long Seek(long offset, SeekOrigin origin)
            {
                throw new System.NotSupportedException();
            }

            public override void SetLength(long value)
            {
                throw new System.NotSupportedException();
            }

            public override void Write(byte[] buffer, int offset, int count)
            {
                _inner.Write(buffer, offset, count);
            }
        }
    }
}
