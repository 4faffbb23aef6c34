namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Encoding.Asn
{
    /// <summary>
    /// ASN.1 identifier octets (class, form and the universal tags used by SNMP) and the reading
    /// of a tag from a buffer.
    /// </summary>
    public class AsnType
    {
        #region Tag classes and forms

        public static byte Universal
        {
            get { return 0x00; }
        }
        public static byte Application
        {
            get { return 0x40; }
        }
        public static byte ContextSpecific
        {
            get { return 0x80; }
        }
        public static byte Private
        {
            get { return 0xC0; }
        }
        public static byte Primitive
        {
            get { return 0x00; }
        }
        public static byte Construct
        {
            get { return 0x20; }
        }

        #endregion

        #region Universal tags

        public static byte Integer
        {
            get { return (byte)(Universal | Primitive | 0x02); }
        }
        public static byte OctetString
        {
            get { return (byte)(Universal | Primitive | 0x04); }
        }
        public static byte Null
        {
            get { return (byte)(Universal | Primitive | 0x05); }
        }
        public static byte ObjectIdentifier
        {
            get { return (byte)(Universal | Primitive | 0x06); }
        }
        public static byte Sequence
        {
            get { return (byte)(Universal | Construct | 0x10); }
        }
        public static byte SetOf
        {
            get { return (byte)(Universal | Construct | 0x11); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Reads the tag at the front of the buffer and removes it.
        /// </summary>
        public static byte Decode(ByteBuffer buffer)
        {
            return Decode(buffer, true);
        }

        /// <summary>
        /// Reads the tag at the front of the buffer; with remove false the buffer is left as it was
        /// (a peek, used to pick the decoder before decoding).
        /// </summary>
        public static byte Decode(ByteBuffer buffer, bool remove)
        {
            if (buffer.Length <= 0)
            {
                throw new AsnException("No ASN.1 type tag to read.");
            }

            if (remove)
            {
                return buffer.Cut(0, 1)[0];
            }
            return buffer[0];
        }

        #endregion
    }
}
