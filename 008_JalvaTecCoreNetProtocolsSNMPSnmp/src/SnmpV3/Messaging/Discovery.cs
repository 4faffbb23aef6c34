using System.Collections.Generic;
using System.Net;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.Security;

namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.Messaging
{
    /// <summary>
    /// Engine discovery (RFC 3414 section 4): an unauthenticated, reportable request with no
    /// engine id, user or bindings. The agent answers with a report that carries its engine id
    /// and, usually, its boots and time; requests are then built from that report.
    /// </summary>
    public sealed class Discovery
    {
        private readonly DiscoveryMessage _request;

        internal Discovery(int messageId, int requestId, int maxMessageSize, SnmpType type)
        {
            OctetString empty = new OctetString(new byte[0]);
            SecurityParameters parameters = new SecurityParameters(empty, new Integer32(0), new Integer32(0), empty, empty, empty);
            Scope scope = new Scope(empty, empty, new SnmpPdu(type, requestId, 0, 0, new List<Variable>()));
            _request = new DiscoveryMessage(messageId, maxMessageSize, parameters, scope);
        }

        /// <summary>
        /// Sends the discovery to receiver and returns the agent's report. retries is the number
        /// of sends after the first; each waits timeout ms.
        /// </summary>
        public ReportMessage GetResponse(int timeout, IPEndPoint receiver, int retries)
        {
            byte[] reply = Transport.Exchange(_request.ToBytes(), receiver, timeout, retries, _request.MessageId);
            ReportMessage report = MessageCodec.Decode(reply, _request.Privacy) as ReportMessage;
            if (report == null)
            {
                throw new SnmpException("The agent did not answer the discovery with a report.");
            }
            return report;
        }

        private sealed class DiscoveryMessage : SnmpMessage
        {
            internal DiscoveryMessage(int messageId, int maxMessageSize, SecurityParameters parameters, Scope scope)
                : base(VersionCode.V3, messageId, maxMessageSize, FlagReportable, parameters, scope, new DefaultPrivacyProvider(DefaultAuthenticationProvider.Instance))
            {
            }
        }
    }
}
