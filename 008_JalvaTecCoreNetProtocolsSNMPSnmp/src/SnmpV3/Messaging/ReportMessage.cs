using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.Security;

namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.Messaging
{
    /// <summary>
    /// Report received from an agent (RFC 3412/3414): the answer to a discovery, or the reason a
    /// request was refused, named by the OID of its first binding.
    /// </summary>
    public sealed class ReportMessage : SnmpMessage
    {
        /// <summary>usmStatsNotInTimeWindows.0: the request's engine boots or time were stale.</summary>
        internal const string NotInTimeWindow = "1.3.6.1.6.3.15.1.1.2.0";

        internal ReportMessage(VersionCode version, int messageId, int maxMessageSize, byte flags, SecurityParameters parameters, Scope scope, IPrivacyProvider privacy)
            : base(version, messageId, maxMessageSize, flags, parameters, scope, privacy)
        {
        }

        /// <summary>
        /// Name of the counter the report carries, for error messages.
        /// </summary>
        internal string Reason
        {
            get
            {
                if (Pdu().Variables.Count == 0)
                {
                    return "unknown report";
                }
                switch (Pdu().Variables[0].Id.ToString())
                {
                    case "1.3.6.1.6.3.15.1.1.1.0": return "unsupported security level";
                    case NotInTimeWindow: return "not in time window";
                    case "1.3.6.1.6.3.15.1.1.3.0": return "unknown user name";
                    case "1.3.6.1.6.3.15.1.1.4.0": return "unknown engine id";
                    case "1.3.6.1.6.3.15.1.1.5.0": return "wrong digest";
                    case "1.3.6.1.6.3.15.1.1.6.0": return "decryption error";
                    default: return "report " + Pdu().Variables[0].Id;
                }
            }
        }
    }
}
