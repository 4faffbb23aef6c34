/*
 * Gives the HmacAuthenticationProvider base class the MD5 hash and HMAC-MD5. The base class builds
 * the keys and message digests from them, using the password handed to it by the constructor.
 */
using System.Security.Cryptography;

namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.Security
{
    /// <summary>
    /// usmHMACMD5AuthProtocol (RFC 3414 section 6).
    /// </summary>
    public sealed class MD5AuthenticationProvider : HmacAuthenticationProvider
    {
        public MD5AuthenticationProvider(OctetString password) : base(password)
        {
        }

        protected override HashAlgorithm CreateHash()
        {
            return MD5.Create();
        }

        protected override HMAC CreateHmac(byte[] key)
        {
            return new HMACMD5(key);
        }
    }
}
