namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Encoding.Asn
{
    /// <summary>
    /// ASN.1 SET OF: read and written like a sequence under its own tag.
    /// </summary>
    public class AsnSet : AsnSequence
    {
        public AsnSet() : base()
        {
            _tag = AsnType.SetOf;
        }
    }
}
