namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3
{
    /// <summary>
    /// BER tags of SNMP values and PDUs. Unsigned32 keeps its own tag (0x47, as the version 1
    /// encoder of this library does) so that it can be told apart from Gauge32.
    /// </summary>
    public enum SnmpType
    {
        Integer = 0x02,
        OctetString = 0x04,
        Null = 0x05,
        ObjectIdentifier = 0x06,
        Ip = 0x40,
        Counter32 = 0x41,
        Gauge32 = 0x42,
        TimeTicks = 0x43,
        Opaque = 0x44,
        Counter64 = 0x46,
        Unsigned32 = 0x47,
        NoSuchObjectException = 0x80,
        NoSuchInstanceException = 0x81,
        EndOfMibViewException = 0x82,
        GetRequestPdu = 0xA0,
        GetNextRequestPdu = 0xA1,
        ResponsePdu = 0xA2,
        SetRequestPdu = 0xA3,
        GetBulkRequestPdu = 0xA5,
        ReportPdu = 0xA8
    }
}
