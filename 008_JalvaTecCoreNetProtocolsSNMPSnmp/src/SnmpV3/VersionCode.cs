namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3
{
    /// <summary>
    /// msgVersion field of an SNMP message.
    /// </summary>
    public enum VersionCode
    {
        V1 = 0,
        V2 = 1,
        V3 = 3
    }
}
