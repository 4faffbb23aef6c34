using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.Security;

namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.Messaging
{
    /// <summary>
    /// Fields shared by every version 3 message (RFC 3412 section 6): the header, the security
    /// parameters and the scoped PDU, plus the privacy protocol (and through it the
    /// authentication protocol) the message is protected with.
    /// </summary>
    public abstract class SnmpMessage : ISnmpMessage
    {
        internal const byte FlagAuth = 0x01;
        internal const byte FlagPriv = 0x02;
        internal const byte FlagReportable = 0x04;

        internal SnmpMessage(VersionCode version, int messageId, int maxMessageSize, byte flags, SecurityParameters parameters, Scope scope, IPrivacyProvider privacy)
        {
            Version = version;
            MessageId = messageId;
            MaxMessageSize = maxMessageSize;
            Flags = flags;
            Parameters = parameters;
            Scope = scope;
            Privacy = privacy;
        }

        public VersionCode Version { get; private set; }

        public int MessageId { get; private set; }

        internal int MaxMessageSize { get; private set; }

        internal byte Flags { get; private set; }

        internal IPrivacyProvider Privacy { get; private set; }

        public SecurityParameters Parameters { get; private set; }

        public Scope Scope { get; private set; }

        public SnmpPdu Pdu()
        {
            return Scope.Pdu;
        }

        /// <summary>
        /// The message as sent: scoped PDU encrypted and whole message signed as the flags say.
        /// </summary>
        public byte[] ToBytes()
        {
            return MessageCodec.Encode(this);
        }
    }
}
