using System.Net;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.Security;

namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.Messaging
{
    /// <summary>
    /// A request built from an earlier message of the same agent (the discovery report, or the
    /// reply to an earlier request): it takes that message's engine id, boots and time and its
    /// scope's context. It is authenticated when the privacy provider carries an authentication
    /// protocol and encrypted when the privacy provider is not the default one.
    /// </summary>
    public abstract class SnmpRequestMessage : SnmpMessage
    {
        internal SnmpRequestMessage(VersionCode version, int messageId, OctetString userName, IPrivacyProvider privacy, int maxMessageSize, ISnmpMessage report, SnmpPdu pdu)
            : base(version, messageId, maxMessageSize, FlagsFor(privacy),
                new SecurityParameters(report.Parameters.EngineId, report.Parameters.EngineBoots, report.Parameters.EngineTime, userName, new OctetString(new byte[0]), new OctetString(new byte[0])),
                new Scope(ContextEngineIdOf(report), report.Scope.ContextName, pdu),
                privacy)
        {
        }

        private static byte FlagsFor(IPrivacyProvider privacy)
        {
            byte flags = FlagReportable;
            if (!(privacy.AuthenticationProvider is DefaultAuthenticationProvider))
            {
                flags |= FlagAuth;
            }
            if (!(privacy is DefaultPrivacyProvider))
            {
                flags |= FlagPriv;
            }
            return flags;
        }

        /// <summary>
        /// The context engine is the one the earlier message named, or else the agent's engine.
        /// </summary>
        private static OctetString ContextEngineIdOf(ISnmpMessage report)
        {
            OctetString contextEngineId = report.Scope.ContextEngineId;
            if (contextEngineId == null || contextEngineId.GetRaw().Length == 0)
            {
                return report.Parameters.EngineId;
            }
            return contextEngineId;
        }

        /// <summary>
        /// Sends the request to receiver and returns the agent's reply: a response, or a
        /// not-in-time-window report, whose fresh engine boots and time a new request can be
        /// built from. Any other report (unknown user, wrong digest, decryption error...) is
        /// thrown as SnmpException. retries is the number of sends after the first; each waits
        /// timeout ms.
        /// </summary>
        public ISnmpMessage GetResponse(int timeout, IPEndPoint receiver, int retries)
        {
            byte[] reply = Transport.Exchange(ToBytes(), receiver, timeout, retries, MessageId);
            SnmpMessage response = MessageCodec.Decode(reply, Privacy);

            ReportMessage report = response as ReportMessage;
            if (report != null && (report.Pdu().Variables.Count == 0 || report.Pdu().Variables[0].Id.ToString() != ReportMessage.NotInTimeWindow))
            {
                throw new SnmpException("The agent refused the request: " + report.Reason + ".");
            }
            return response;
        }
    }
}
