namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec {
    /// <summary>
    /// Trap PDU of SNMP v2c: laid out like a response (request id, error fields, bindings).
    /// </summary>
    public class TrapVersion2Pdu : CommonPDUBase {

    }
}
