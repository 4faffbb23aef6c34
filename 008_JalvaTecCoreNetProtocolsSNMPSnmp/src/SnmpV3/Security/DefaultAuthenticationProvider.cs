/*
 * Represents no authentication: SnmpRequestMessage leaves the authentication flag unset when it
 * sees this type, ComputeHash returns an empty digest, and PasswordToKey throws, so no privacy key
 * can be derived through it.
 */
using System;

namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.Security
{
    /// <summary>
    /// No authentication (usmNoAuthProtocol): messages go without a digest.
    /// </summary>
    public sealed class DefaultAuthenticationProvider : IAuthenticationProvider
    {
        /// <summary>
        /// A single shared instance; the private constructor keeps others from being made.
        /// </summary>
        private static readonly DefaultAuthenticationProvider _instance = new DefaultAuthenticationProvider();

        private DefaultAuthenticationProvider()
        {
        }

        public static DefaultAuthenticationProvider Instance
        {
            get { return _instance; }
        }

        public byte[] ComputeHash(byte[] message, byte[] engineId)
        {
            return new byte[0];
        }

        public byte[] PasswordToKey(byte[] password, byte[] engineId)
        {
            // RFC 3414 allows privacy only together with authentication.
            throw new NotSupportedException("Privacy needs an authentication protocol.");
        }
    }
}
