// Stand-in for Nancy 2.x (Nancy.IO): RequestStream, the seekable request body.
using System;
using System.IO;

namespace Nancy.IO
{
    /// <summary>
    /// The request body. Whatever the source, it is buffered so it can be read more than once (the
    /// pipelines and the route may each read it from the start).
    /// </summary>
    public class RequestStream : Stream
    {
        private readonly Stream _stream;

        public RequestStream(long expectedLength)
            : this(new MemoryStream(), expectedLength, false)
        {
        }

        public RequestStream(Stream stream, long expectedLength)
            : this(stream, expectedLength, false)
        {
        }

        /// <summary>
        /// disableStreamSwitching is ignored, and a body that is not seekable is always copied into
        /// memory. Nancy's RequestStream instead moves a body that grows past its threshold into a
        /// temporary file, unless stream switching is disabled.
        /// </summary>
        public RequestStream(Stream stream, long expectedLength, bool disableStreamSwitching)
        {
            if (stream == null)
                throw new ArgumentNullException("stream");
            if (!stream.CanSeek)
            {
                var buffer = expectedLength > 0 && expectedLength < int.MaxValue ? new MemoryStream((int)expectedLength) : new MemoryStream();
                stream.CopyTo(buffer);
                buffer.Position = 0;
                stream = buffer;
            }
            _stream = stream;
        }

        public static RequestStream FromStream(Stream stream)
        {
            return FromStream(stream, 0, false);
        }

        public static RequestStream FromStream(Stream stream, long expectedLength)
        {
            return FromStream(stream, expectedLength, false);
        }

        public static RequestStream FromStream(Stream stream, long expectedLength, bool disableStreamSwitching)
        {
            return new RequestStream(stream, expectedLength, disableStreamSwitching);
        }

        public override bool CanRead
        {
            get { return _stream.CanRead; }
        }

        public override bool CanSeek
        {
            get { return _stream.CanSeek; }
        }

        public override bool CanWrite
        {
            get { return _stream.CanWrite; }
        }

        public override long Length
        {
            get { return _stream.Length; }
        }

        public override long Position
        {
            get { return _stream.Position; }
            set { _stream.Position = value; }
        }

        public override void Flush()
        {
            _stream.Flush();
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            return _stream.Read(buffer, offset, count);
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            return _stream.Seek(offset, origin);
        }

        public override void SetLength(long value)
        {
            _stream.SetLength(value);
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            _stream.Write(buffer, offset, count);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _stream.Dispose();
            base.Dispose(disposing);
        }
    }
}
