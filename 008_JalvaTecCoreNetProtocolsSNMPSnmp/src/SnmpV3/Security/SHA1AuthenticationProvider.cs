/*
 * Gives the HmacAuthenticationProvider base class the SHA-1 hash and HMAC-SHA1. The base class
 * builds the keys and message digests from them, using the password handed to it by the
 * constructor.
 */
using System.Security.Cryptography;

namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.Security
{
    /// <summary>
    /// usmHMACSHAAuthProtocol (RFC 3414 section 7).
    /// </summary>
    public sealed class SHA1AuthenticationProvider : HmacAuthenticationProvider
    {
        public SHA1AuthenticationProvider(OctetString password) : base(password)
        {
        }

        protected override HashAlgorithm CreateHash()
        {
            return SHA1.Create();
        }

        protected override HMAC CreateHmac(byte[] key)
        {
            return new HMACSHA1(key);
        }
    }
}
