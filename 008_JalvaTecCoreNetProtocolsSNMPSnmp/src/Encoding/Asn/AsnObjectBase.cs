namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Encoding.Asn
{
    /// <summary>
    /// Base of every ASN.1 value: Decode reads one tag-length-value from the front of a buffer,
    /// Encode returns the whole tag-length-value.
    /// </summary>
    public abstract class AsnObjectBase
    {
        #region Fields

        private AsnApplication _application;

        #endregion

        #region Properties

        /// <summary>
        /// The application whose tag table creates the objects nested inside this one on decode.
        /// </summary>
        public AsnApplication Application
        {
            get { return _application; }
            set { _application = value; }
        }

        #endregion

        #region Methods

        public abstract void Decode(ByteBuffer buffer);

        public abstract byte[] Encode();

        /// <summary>
        /// Reads the length that follows the tag and checks it against the bytes left.
        /// </summary>
        internal static uint DecodeLength(ByteBuffer buffer)
        {
            uint length = AsnLength.Decode(buffer);
            if (length > buffer.Length)
            {
                throw new AsnException("The ASN.1 length exceeds the available data.");
            }
            return length;
        }

        /// <summary>
        /// Builds tag, length and contents.
        /// </summary>
        internal static byte[] EncodeTlv(byte tag, byte[] contents)
        {
            ByteBuffer buffer = new ByteBuffer();
            buffer.Write(tag);
            buffer.Write(AsnLength.Encode((uint)contents.Length));
            buffer.Write(contents);
            return buffer.Cut(0, buffer.Length);
        }

        #endregion
    }
}
