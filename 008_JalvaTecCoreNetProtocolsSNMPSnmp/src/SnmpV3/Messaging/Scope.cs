namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.Messaging
{
    /// <summary>
    /// Scoped PDU of a version 3 message: the context (engine id and name) the PDU is meant for.
    /// A request built from another message takes its context from that message's scope.
    /// </summary>
    public sealed class Scope
    {
        internal Scope(OctetString contextEngineId, OctetString contextName, SnmpPdu pdu)
        {
            ContextEngineId = contextEngineId;
            ContextName = contextName;
            Pdu = pdu;
        }

        public OctetString ContextEngineId { get; set; }

        public OctetString ContextName { get; set; }

        internal SnmpPdu Pdu { get; private set; }
    }
}
