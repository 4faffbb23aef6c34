// Stand-in for Nancy 2.x (Nancy.Extensions): reading a request or response stream as text.
using System.IO;
using System.Text;

namespace Nancy.Extensions
{
    public static class StreamExtensions
    {
        /// <summary>
        /// The whole stream as text (UTF-8 unless told otherwise), read from its start; the position
        /// is put back afterwards, so the body can be read again.
        /// </summary>
        public static string AsString(this Stream stream, Encoding encoding = null)
        {
            var initialPosition = stream.Position;
            stream.Position = 0;
            var reader = new StreamReader(stream, encoding ?? Encoding.UTF8, true, 4096);
            var content = reader.ReadToEnd();
            stream.Position = initialPosition;
            return content;
        }

        /// <summary>
        /// The rest of the stream as text, from where it stands.
        /// </summary>
        public static string ReadAsString(this Stream stream, Encoding encoding = null)
        {
            var reader = new StreamReader(stream, encoding ?? Encoding.UTF8, true, 4096);
            return reader.ReadToEnd();
        }
    }
}
