namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Encoding.Asn
{
    /// <summary>
    /// ASN.1 NULL: the value of a binding in a GET request and of a missing object in a v1 reply.
    /// </summary>
    public class AsnNull : AsnObjectBase
    {
        public AsnNull() : base()
        {
        }

        public override void Decode(ByteBuffer buffer)
        {
            if (AsnType.Decode(buffer, false) != AsnType.Null)
            {
                throw new AsnException("Not an ASN.1 Null type");
            }

            AsnType.Decode(buffer);
            // A NULL has no contents; any bytes the length announces are skipped.
            buffer.Cut(0, (int)DecodeLength(buffer));
        }

        public override byte[] Encode()
        {
            return new byte[] { AsnType.Null, 0 };
        }
    }
}
