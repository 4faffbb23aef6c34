using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Encoding.Asn;

namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3
{
    /// <summary>
    /// OBJECT IDENTIFIER value, written and shown as dotted text without a leading dot.
    /// </summary>
    public sealed class ObjectIdentifier : ISnmpData
    {
        private readonly string _dotted;
        private readonly byte[] _contents;

        /// <param name="text">Dotted OID; a leading dot is accepted</param>
        public ObjectIdentifier(string text)
        {
            _contents = AsnObjectIdentifier.ToContents(text);
            _dotted = AsnObjectIdentifier.ToDotted(_contents);
        }

        internal ObjectIdentifier(byte[] contents)
        {
            _contents = contents;
            _dotted = AsnObjectIdentifier.ToDotted(contents);
        }

        public SnmpType TypeCode
        {
            get { return SnmpType.ObjectIdentifier; }
        }

        public byte[] ToBytes()
        {
            return (byte[])_contents.Clone();
        }

        public override string ToString()
        {
            return _dotted;
        }
    }
}
