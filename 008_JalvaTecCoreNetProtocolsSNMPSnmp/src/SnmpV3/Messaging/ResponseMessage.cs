using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.Security;

namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.Messaging
{
    /// <summary>
    /// Response received from an agent to a GET, GETNEXT, GETBULK or SET request.
    /// </summary>
    public sealed class ResponseMessage : SnmpMessage
    {
        internal ResponseMessage(VersionCode version, int messageId, int maxMessageSize, byte flags, SecurityParameters parameters, Scope scope, IPrivacyProvider privacy)
            : base(version, messageId, maxMessageSize, flags, parameters, scope, privacy)
        {
        }
    }
}
