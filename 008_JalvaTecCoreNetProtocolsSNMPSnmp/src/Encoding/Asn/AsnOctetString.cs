namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Encoding.Asn
{
    /// <summary>
    /// ASN.1 OCTET STRING. Value maps each octet to one character (ISO-8859-1), so binary
    /// contents such as a MAC address survive the round trip through a string.
    /// </summary>
    public class AsnOctetString : AsnObjectBase
    {
        #region Fields

        /// <summary>
        /// One character per octet, both ways.
        /// </summary>
        internal static readonly System.Text.Encoding TextEncoding = System.Text.Encoding.GetEncoding("iso-8859-1");

        private byte[] _octets;

        #endregion

        #region Properties

        public string Value
        {
            get { return TextEncoding.GetString(_octets); }
        }

        /// <summary>
        /// The contents as received or given.
        /// </summary>
        public byte[] ValueBytes
        {
            get { return _octets; }
        }

        #endregion

        #region Constructors

        public AsnOctetString() : base()
        {
            _octets = new byte[0];
        }

        public AsnOctetString(string value) : base()
        {
            _octets = TextEncoding.GetBytes(value ?? "");
        }

        public AsnOctetString(byte[] value) : base()
        {
            _octets = value ?? new byte[0];
        }

        #endregion

        #region Methods

        public override void Decode(ByteBuffer buffer)
        {
            if (AsnType.Decode(buffer, false) != AsnType.OctetString)
            {
                throw new AsnException("Not an ASN.1 OctetString type");
            }

            AsnType.Decode(buffer);
            _octets = buffer.Cut(0, (int)DecodeLength(buffer));
        }

        public override byte[] Encode()
        {
            return EncodeTlv(AsnType.OctetString, _octets);
        }

        #endregion
    }
}
