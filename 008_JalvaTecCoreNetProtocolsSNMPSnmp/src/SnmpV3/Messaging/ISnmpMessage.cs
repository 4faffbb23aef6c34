namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.Messaging
{
    /// <summary>
    /// A version 3 message, sent or received.
    /// </summary>
    public interface ISnmpMessage
    {
        SecurityParameters Parameters { get; }

        Scope Scope { get; }

        SnmpPdu Pdu();
    }
}
