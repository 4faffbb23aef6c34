using System.Collections.Generic;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.Security;

namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.Messaging
{
    /// <summary>
    /// Version 3 GETBULK request: the first nonRepeaters bindings get one successor each, the
    /// others up to maxRepetitions successors.
    /// </summary>
    public sealed class GetBulkRequestMessage : SnmpRequestMessage
    {
        /// <param name="report">Message of the same agent (a discovery report or an earlier reply) whose engine fields and context are used</param>
        public GetBulkRequestMessage(VersionCode version, int messageId, int requestId, OctetString userName, int nonRepeaters, int maxRepetitions, IList<Variable> variables, IPrivacyProvider privacy, int maxMessageSize, ISnmpMessage report)
            : base(version, messageId, userName, privacy, maxMessageSize, report, new SnmpPdu(SnmpType.GetBulkRequestPdu, requestId, nonRepeaters, maxRepetitions, variables))
        {
        }
    }
}
