// Stand-in for Microsoft.Web.Services2 (WSE 2.0): DimeAttachment, TypeFormat and the attachment
// list of a SoapContext, as 044, 045, 054 and 064 build and read them.
using System;
using System.Collections;
using System.IO;

namespace Microsoft.Web.Services2.Dime
{
    /// <summary>
    /// How the type of a DIME record is given (the record's TYPE_T field).
    /// </summary>
    public enum TypeFormat
    {
        /// <summary>A MIME media type such as "text/plain" (TYPE_T 0x01).</summary>
        MediaType = 1,

        /// <summary>An absolute URI (TYPE_T 0x02).</summary>
        AbsoluteUri = 2
    }

    /// <summary>
    /// A file or stream sent with a SOAP message as a DIME record.
    /// </summary>
    public class DimeAttachment
    {
        private readonly string _path;
        private Stream _stream;

        /// <summary>
        /// An attachment whose content is read from <paramref name="stream"/> when the message is
        /// sent (from its start when the stream can seek).
        /// </summary>
        public DimeAttachment(string type, TypeFormat typeFormat, Stream stream)
        {
            if (stream == null)
                throw new ArgumentNullException("stream");
            Init(type, typeFormat);
            _stream = stream;
        }

        /// <summary>
        /// An attachment whose content is the file at <paramref name="path"/>, read when the
        /// message is sent.
        /// </summary>
        public DimeAttachment(string type, TypeFormat typeFormat, string path)
        {
            if (path == null)
                throw new ArgumentNullException("path");
            if (!File.Exists(path))
                throw new FileNotFoundException("Could not find file '" + path + "'.", path);
            Init(type, typeFormat);
            _path = Path.GetFullPath(path);
        }

        internal DimeAttachment(string id, string type, TypeFormat typeFormat, byte[] content)
        {
            Init(type, typeFormat);
            Id = id;
            _stream = new MemoryStream(content, false);
        }

        private void Init(string type, TypeFormat typeFormat)
        {
            if (type == null)
                throw new ArgumentNullException("type");
            Type = type;
            TypeFormat = typeFormat;
            Id = "uuid:" + Guid.NewGuid().ToString("D");
        }

        /// <summary>The record's id ("uuid:..." unless the sender gave another).</summary>
        public string Id { get; set; }

        /// <summary>The record's type, in the form TypeFormat says.</summary>
        public string Type { get; set; }

        public TypeFormat TypeFormat { get; set; }

        /// <summary>
        /// The attachment's content.
        /// </summary>
        public Stream Stream
        {
            get
            {
                if (_stream == null && _path != null)
                    return File.OpenRead(_path);
                return _stream;
            }
            set { _stream = value; }
        }

        internal byte[] ReadContent()
        {
            if (_stream == null && _path != null)
                return File.ReadAllBytes(_path);

            if (_stream.CanSeek)
                _stream.Position = 0;
            using (MemoryStream copy = new MemoryStream())
            {
                _stream.CopyTo(copy);
                return copy.ToArray();
            }
        }
    }

    /// <summary>
    /// The attachments of a SOAP message, in the order they are sent.
    /// </summary>
    public class DimeAttachmentCollection : CollectionBase
    {
        public DimeAttachment this[int index]
        {
            get { return (DimeAttachment)List[index]; }
        }

        public int Add(DimeAttachment attachment)
        {
            if (attachment == null)
                throw new ArgumentNullException("attachment");
            return List.Add(attachment);
        }
    }
}
