namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.Security
{
    /// <summary>
    /// User-based Security Model privacy protocol: encrypts the scoped PDU of a message. It
    /// carries the authentication protocol the message is signed with.
    /// </summary>
    public interface IPrivacyProvider
    {
        IAuthenticationProvider AuthenticationProvider { get; }

        /// <summary>
        /// Encrypts the encoded scoped PDU; privacyParameters receives msgPrivacyParameters (the
        /// salt).
        /// </summary>
        byte[] Encrypt(byte[] scopedPdu, byte[] engineId, int engineBoots, int engineTime, out byte[] privacyParameters);

        /// <summary>
        /// Decrypts an encrypted scoped PDU; the result may end with padding octets.
        /// </summary>
        byte[] Decrypt(byte[] encrypted, byte[] engineId, int engineBoots, int engineTime, byte[] privacyParameters);
    }
}
