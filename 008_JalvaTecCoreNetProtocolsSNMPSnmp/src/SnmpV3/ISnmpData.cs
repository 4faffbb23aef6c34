namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3
{
    /// <summary>
    /// A value in a variable binding.
    /// </summary>
    public interface ISnmpData
    {
        SnmpType TypeCode { get; }

        /// <summary>
        /// The value's content octets (no tag or length): the raw octets of an OctetString, the
        /// big-endian bytes of a number. A 6-octet MAC address comes back as 6 bytes.
        /// </summary>
        byte[] ToBytes();
    }
}
