namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec {
    /// <summary>
    /// SNMP type of a variable's value; each member's number is the value's BER tag.
    /// </summary>
    public enum SnmpVariableType {
        Integer = 0x02,
        OctetString = 0x04,
        Null = 0x05,
        ObjectIdentifier = 0x06,
        IpAddress = 0x40,
        Counter32 = 0x41,
        Gauge32 = 0x42,
        TimeTicks = 0x43,
        Opaque = 0x44,
        Nsap = 0x45,
        Counter64 = 0x46,
        Unsigned32 = 0x47,
        NoSuchObjectException = 0x80,
        NoSuchInstanceException = 0x81,
        EndOfMibViewException = 0x82
    }
}
