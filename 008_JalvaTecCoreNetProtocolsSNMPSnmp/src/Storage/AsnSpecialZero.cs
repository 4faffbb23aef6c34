using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Encoding.Asn;

namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Storage
{
    /// <summary>
    /// Tag 0x00, registered by every AsnApplication: zero octets (padding after a message, or
    /// an empty end-of-contents pair) are read and dropped instead of stopping the decode.
    /// </summary>
    public class AsnSpecialZero : AsnObjectBase
    {
        public AsnSpecialZero() : base()
        {
        }

        public override void Decode(ByteBuffer buffer)
        {
            if (AsnType.Decode(buffer, false) != 0)
            {
                throw new AsnException("Not an ASN.1 zero tag");
            }

            AsnType.Decode(buffer);
            buffer.Cut(0, (int)DecodeLength(buffer));
        }

        public override byte[] Encode()
        {
            return new byte[] { 0, 0 };
        }
    }
}
