/*
 * Passes the scoped PDU through unchanged in both directions and sends empty privacy parameters,
 * and SnmpRequestMessage leaves the privacy flag unset when it sees this type. It holds the
 * authentication provider, which decides whether messages are signed.
 */
namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.Security
{
    /// <summary>
    /// No privacy (usmNoPrivProtocol): the scoped PDU goes in clear, signed by the given
    /// authentication protocol.
    /// </summary>
    public sealed class DefaultPrivacyProvider : IPrivacyProvider
    {
        private readonly IAuthenticationProvider _auth;

        public DefaultPrivacyProvider(IAuthenticationProvider auth)
        {
            _auth = auth;
        }

        public IAuthenticationProvider AuthenticationProvider
        {
            get { return _auth; }
        }

        public byte[] Encrypt(byte[] scopedPdu, byte[] engineId, int engineBoots, int engineTime, out byte[] privacyParameters)
        {
            // No salt is used, so msgPrivacyParameters is empty.
            privacyParameters = new byte[0];
            return scopedPdu;
        }

        public byte[] Decrypt(byte[] encrypted, byte[] engineId, int engineBoots, int engineTime, byte[] privacyParameters)
        {
            // The engine fields and the received privacy parameters are ignored.
            return encrypted;
        }
    }
}
