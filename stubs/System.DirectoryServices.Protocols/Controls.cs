// Stand-in for System.DirectoryServices.Protocols (over Mono's Novell.Directory.Ldap): the LDAP
// controls 055 and 056 add to their searches: simple paged results (RFC 2696, OID
// 1.2.840.113556.1.4.319) and Active Directory's search options (1.2.840.113556.1.4.1340). As in
// the framework, both request controls are sent as critical; their values are BER-encoded here.
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace System.DirectoryServices.Protocols
{
    /// <summary>
    /// An LDAP control sent with a request or returned with a response.
    /// </summary>
    public class DirectoryControl
    {
        private readonly byte[] _value;

        public DirectoryControl(string type, byte[] value, bool isCritical, bool serverSide)
        {
            if (type == null)
                throw new ArgumentNullException("type");
            Type = type;
            _value = value;
            IsCritical = isCritical;
            ServerSide = serverSide;
        }

        /// <summary>The control's OID.</summary>
        public string Type { get; private set; }

        public bool IsCritical { get; set; }

        public bool ServerSide { get; set; }

        /// <summary>The control's BER-encoded value.</summary>
        public virtual byte[] GetValue()
        {
            return _value == null ? new byte[0] : (byte[])_value.Clone();
        }

        // Builds the typed control for a control the server returned.
        internal static DirectoryControl FromResponse(string type, byte[] value, bool isCritical)
        {
            if (type == PageResultRequestControl.Oid && value != null)
            {
                BerReader reader = new BerReader(value);
                reader.EnterSequence();
                int size = reader.ReadInteger();
                byte[] cookie = reader.ReadOctetString();
                return new PageResultResponseControl(size, cookie, isCritical, value);
            }
            return new DirectoryControl(type, value, isCritical, true);
        }
    }

    /// <summary>
    /// Asks the server for one page of search results.
    /// </summary>
    public class PageResultRequestControl : DirectoryControl
    {
        internal const string Oid = "1.2.840.113556.1.4.319";

        private byte[] _cookie = new byte[0];

        public PageResultRequestControl(int pageSize)
            : base(Oid, null, true, true)
        {
            if (pageSize < 0)
                throw new ArgumentException("The page size cannot be negative.", "pageSize");
            PageSize = pageSize;
        }

        /// <summary>
        /// The setter here accepts a negative page size; in this stub only the constructor rejects
        /// one, unlike the framework, whose PageSize setter also throws ArgumentException.
        /// </summary>
        public int PageSize { get; set; }

        /// <summary>
        /// The server's cookie of the previous page; empty for the first page.
        /// </summary>
        public byte[] Cookie
        {
            get { return (byte[])_cookie.Clone(); }
            set { _cookie = value == null ? new byte[0] : (byte[])value.Clone(); }
        }

        public override byte[] GetValue()
        {
            BerWriter writer = new BerWriter();
            writer.BeginSequence();
            writer.WriteInteger(PageSize);
            writer.WriteOctetString(_cookie);
            writer.EndSequence();
            return writer.ToArray();
        }
    }

    /// <summary>
    /// The server's answer to a PageResultRequestControl.
    /// </summary>
    public class PageResultResponseControl : DirectoryControl
    {
        private readonly byte[] _cookie;

        internal PageResultResponseControl(int count, byte[] cookie, bool isCritical, byte[] value)
            : base(PageResultRequestControl.Oid, value, isCritical, true)
        {
            TotalCount = count;
            _cookie = cookie ?? new byte[0];
        }

        /// <summary>
        /// The cookie to send for the next page; empty after the last page.
        /// </summary>
        public byte[] Cookie
        {
            get { return (byte[])_cookie.Clone(); }
        }

        /// <summary>The server's estimate of the total number of entries (0 if unknown).</summary>
        public int TotalCount { get; private set; }
    }

    /// <summary>
    /// Active Directory's search options control.
    /// </summary>
    public class SearchOptionsControl : DirectoryControl
    {
        public SearchOptionsControl(SearchOption flags)
            : base("1.2.840.113556.1.4.1340", null, true, true)
        {
            SearchOption = flags;
        }

        /// <summary>
        /// Any value is stored here, and the constructor keeps whatever flags it gets. In the
        /// framework, the setter, which the constructor also goes through, throws
        /// InvalidEnumArgumentException for a value outside the defined flags.
        /// </summary>
        public SearchOption SearchOption { get; set; }

        public override byte[] GetValue()
        {
            BerWriter writer = new BerWriter();
            writer.BeginSequence();
            writer.WriteInteger((int)SearchOption);
            writer.EndSequence();
            return writer.ToArray();
        }
    }

    /// <summary>
    /// The controls of a request.
    /// </summary>
    public class DirectoryControlCollection : CollectionBase
    {
        public DirectoryControl this[int index]
        {
            get { return (DirectoryControl)List[index]; }
            set { List[index] = value; }
        }

        public int Add(DirectoryControl control)
        {
            if (control == null)
                throw new ArgumentNullException("control");
            return List.Add(control);
        }

        protected override void OnValidate(object value)
        {
            // A null value fails here with ArgumentException in this stub, whether it comes from
            // the indexer or from Insert. The framework checks for null first and throws
            // ArgumentNullException.
            if (!(value is DirectoryControl))
                throw new ArgumentException("The value is not a DirectoryControl.", "value");
        }
    }

    // Minimal BER (X.690) for the control values: SEQUENCE, INTEGER, OCTET STRING.
    internal sealed class BerWriter
    {
        private readonly Stack<MemoryStream> _open = new Stack<MemoryStream>();
        private MemoryStream _current = new MemoryStream();

        public void BeginSequence()
        {
            _open.Push(_current);
            _current = new MemoryStream();
        }

        public void EndSequence()
        {
            byte[] content = _current.ToArray();
            _current = _open.Pop();
            Write(0x30, content);
        }

        public void WriteInteger(int value)
        {
            List<byte> bytes = new List<byte>();
            long v = value;
            do
            {
                bytes.Insert(0, (byte)(v & 0xFF));
                v >>= 8;
            }
            while (v != 0 && v != -1);
            // Keep the sign bit right: 128 is 00 80, -129 is FF 7F.
            if (value >= 0 && (bytes[0] & 0x80) != 0)
                bytes.Insert(0, 0x00);
            if (value < 0 && (bytes[0] & 0x80) == 0)
                bytes.Insert(0, 0xFF);
            Write(0x02, bytes.ToArray());
        }

        public void WriteOctetString(byte[] value)
        {
            Write(0x04, value ?? new byte[0]);
        }

        public byte[] ToArray()
        {
            return _current.ToArray();
        }

        private void Write(byte tag, byte[] content)
        {
            _current.WriteByte(tag);
            int length = content.Length;
            if (length < 0x80)
            {
                _current.WriteByte((byte)length);
            }
            else
            {
                List<byte> lengthBytes = new List<byte>();
                while (length > 0)
                {
                    lengthBytes.Insert(0, (byte)(length & 0xFF));
                    length >>= 8;
                }
                _current.WriteByte((byte)(0x80 | lengthBytes.Count));
                _current.Write(lengthBytes.ToArray(), 0, lengthBytes.Count);
            }
            _current.Write(content, 0, content.Length);
        }
    }

    internal sealed class BerReader
    {
        private readonly byte[] _data;
        private int _position;

        public BerReader(byte[] data)
        {
            _data = data;
        }

        public void EnterSequence()
        {
            Expect(0x30);
            ReadLength();
        }

        public int ReadInteger()
        {
            Expect(0x02);
            int length = ReadLength();
            long value = length > 0 && (_data[_position] & 0x80) != 0 ? -1 : 0;
            for (int i = 0; i < length; i++)
                value = (value << 8) | _data[_position++];
            return (int)value;
        }

        public byte[] ReadOctetString()
        {
            Expect(0x04);
            int length = ReadLength();
            byte[] value = new byte[length];
            Array.Copy(_data, _position, value, 0, length);
            _position += length;
            return value;
        }

        private void Expect(byte tag)
        {
            if (_position >= _data.Length || _data[_position] != tag)
                throw new BerConversionException();
            _position++;
        }

        private int ReadLength()
        {
            if (_position >= _data.Length)
                throw new BerConversionException();
            int first = _data[_position++];
            if (first < 0x80)
                return Check(first);
            int count = first & 0x7F;
            int length = 0;
            for (int i = 0; i < count; i++)
            {
                if (_position >= _data.Length)
                    throw new BerConversionException();
                length = (length << 8) | _data[_position++];
            }
            return Check(length);
        }

        private int Check(int length)
        {
            if (length < 0 || _position + length > _data.Length)
                throw new BerConversionException();
            return length;
        }
    }

    /// <summary>
    /// A control value that is not valid BER.
    /// </summary>
    [Serializable]
    public class BerConversionException : DirectoryException
    {
        public BerConversionException()
            : base("The BER data is not valid.")
        {
        }
    }
}
