namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.Security
{
    /// <summary>
    /// User-based Security Model authentication protocol (RFC 3414).
    /// </summary>
    public interface IAuthenticationProvider
    {
        /// <summary>
        /// msgAuthenticationParameters for a whole message whose own authentication parameters
        /// are still zeros: the truncated HMAC with the user's key localized to engineId.
        /// </summary>
        byte[] ComputeHash(byte[] message, byte[] engineId);

        /// <summary>
        /// A password turned into a key localized to engineId with this protocol's hash (RFC 3414
        /// A.2); the privacy protocols derive their keys with it.
        /// </summary>
        byte[] PasswordToKey(byte[] password, byte[] engineId);
    }
}
