using System.Collections.Generic;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.Security;

namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.Messaging
{
    /// <summary>
    /// Version 3 GETNEXT request.
    /// </summary>
    public sealed class GetNextRequestMessage : SnmpRequestMessage
    {
        /// <param name="report">Message of the same agent (a discovery report or an earlier reply) whose engine fields and context are used</param>
        public GetNextRequestMessage(VersionCode version, int messageId, int requestId, OctetString userName, IList<Variable> variables, IPrivacyProvider privacy, int maxMessageSize, ISnmpMessage report)
            : base(version, messageId, userName, privacy, maxMessageSize, report, new SnmpPdu(SnmpType.GetNextRequestPdu, requestId, 0, 0, variables))
        {
        }
    }
}
