using System;
using System.Security.Cryptography;

namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.Security
{
    /// <summary>
    /// HMAC-96 authentication (RFC 3414 sections 6 and 7): the key is the user's password
    /// stretched to 1 MB and hashed, then localized with the agent's engine id; the digest is the
    /// first 12 octets of the HMAC over the whole message.
    /// </summary>
    public abstract class HmacAuthenticationProvider : IAuthenticationProvider
    {
        private const int DigestLength = 12;
        private const int PasswordStretch = 1048576;

        private readonly byte[] _password;
        private byte[] _userKey;

        protected HmacAuthenticationProvider(OctetString password)
        {
            _password = password.GetRaw();
        }

        protected abstract HashAlgorithm CreateHash();

        protected abstract HMAC CreateHmac(byte[] key);

        public byte[] ComputeHash(byte[] message, byte[] engineId)
        {
            if (_userKey == null)
            {
                _userKey = StretchPassword(_password);
            }

            using (HMAC hmac = CreateHmac(Localize(_userKey, engineId)))
            {
                byte[] digest = hmac.ComputeHash(message);
                byte[] truncated = new byte[DigestLength];
                Array.Copy(digest, truncated, DigestLength);
                return truncated;
            }
        }

        public byte[] PasswordToKey(byte[] password, byte[] engineId)
        {
            return Localize(StretchPassword(password), engineId);
        }

        /// <summary>
        /// Hash of the password repeated to fill 1 MB (Ku in RFC 3414 A.2).
        /// </summary>
        private byte[] StretchPassword(byte[] password)
        {
            if (password.Length == 0)
            {
                throw new ArgumentException("The password is empty.");
            }

            using (HashAlgorithm hash = CreateHash())
            {
                byte[] block = new byte[64];
                int index = 0;
                for (int done = 0; done < PasswordStretch; done += block.Length)
                {
                    for (int i = 0; i < block.Length; i++)
                    {
                        block[i] = password[index++ % password.Length];
                    }
                    hash.TransformBlock(block, 0, block.Length, null, 0);
                }
                hash.TransformFinalBlock(new byte[0], 0, 0);
                return hash.Hash;
            }
        }

        /// <summary>
        /// Kul = H(Ku | engineId | Ku).
        /// </summary>
        private byte[] Localize(byte[] userKey, byte[] engineId)
        {
            byte[] input = new byte[userKey.Length * 2 + engineId.Length];
            Array.Copy(userKey, 0, input, 0, userKey.Length);
            Array.Copy(engineId, 0, input, userKey.Length, engineId.Length);
            Array.Copy(userKey, 0, input, userKey.Length + engineId.Length, userKey.Length);
            using (HashAlgorithm hash = CreateHash())
            {
                return hash.ComputeHash(input);
            }
        }
    }
}
