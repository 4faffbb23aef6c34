/*
 * Encrypts and decrypts scoped PDUs with DES in CBC mode. The 16-octet localized key is split into
 * the DES key and a pre-IV, and the salt is XORed into the pre-IV to give each message its own IV.
 * Encrypt builds the salt from engine boots and a process-wide counter, zero-pads the data to
 * whole blocks and returns the salt as the privacy parameters. Decrypt checks the shape of its
 * input and returns the plaintext with any padding still in place. The localized key is cached per
 * engine id.
 */
using System;
using System.Security.Cryptography;
using System.Threading;

namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.Security
{
    /// <summary>
    /// CBC-DES privacy (usmDESPrivProtocol, RFC 3414 section 8). The localized privacy key gives
    /// the DES key (octets 0-7) and the pre-IV (octets 8-15); the salt is engine boots followed
    /// by a local counter, and the IV is the pre-IV XOR the salt.
    /// </summary>
    public sealed class DESPrivacyProvider : IPrivacyProvider
    {
        /// <summary>
        /// Shared by every instance and raised atomically, so salts differ between calls; it starts
        /// at Environment.TickCount and wraps around on overflow.
        /// </summary>
        private static int _saltCounter = Environment.TickCount;

        private readonly byte[] _password;
        private readonly IAuthenticationProvider _auth;
        private byte[] _keyEngineId;
        private byte[] _key;

        public DESPrivacyProvider(OctetString password, IAuthenticationProvider auth)
        {
            _password = password.GetRaw();
            _auth = auth;
        }

        public IAuthenticationProvider AuthenticationProvider
        {
            get { return _auth; }
        }

        public byte[] Encrypt(byte[] scopedPdu, byte[] engineId, int engineBoots, int engineTime, out byte[] privacyParameters)
        {
            byte[] salt = new byte[8];
            PrivacyMath.WriteInt32(salt, 0, engineBoots);
            PrivacyMath.WriteInt32(salt, 4, Interlocked.Increment(ref _saltCounter));
            privacyParameters = salt;

            // Zero octets pad the data to whole DES blocks; the receiver reads the BER length.
            byte[] padded = new byte[(scopedPdu.Length + 7) / 8 * 8];
            // For a 37-octet PDU the buffer is 40 octets, so octets 37-39 stay zero; a 40-octet
            // PDU gets no padding.
            Array.Copy(scopedPdu, padded, scopedPdu.Length);
            using (ICryptoTransform transform = CreateDes(engineId, salt).CreateEncryptor())
            {
                return transform.TransformFinalBlock(padded, 0, padded.Length);
            }
        }

        public byte[] Decrypt(byte[] encrypted, byte[] engineId, int engineBoots, int engineTime, byte[] privacyParameters)
        {
            // With PaddingMode.None the ciphertext must be whole 8-octet blocks, and the salt must
            // match the 8-octet IV.
            if (privacyParameters.Length != 8 || encrypted.Length % 8 != 0)
            {
                throw new SnmpException("Decryption error: malformed DES data.");
            }
            using (ICryptoTransform transform = CreateDes(engineId, privacyParameters).CreateDecryptor())
            {
                // The zero padding the sender added stays at the end of the result.
                return transform.TransformFinalBlock(encrypted, 0, encrypted.Length);
            }
        }

        private DES CreateDes(byte[] engineId, byte[] salt)
        {
            byte[] key = LocalizedKey(engineId);
            byte[] desKey = new byte[8];
            byte[] iv = new byte[8];
            // The localized key must be at least 16 octets: 0-7 become the key and 8-15 the
            // pre-IV.
            Array.Copy(key, 0, desKey, 0, 8);
            for (int i = 0; i < 8; i++)
            {
                // IV = pre-IV XOR salt, so each salt gives a different IV.
                iv[i] = (byte)(key[8 + i] ^ salt[i]);
            }

            DES des = DES.Create();
            des.Mode = CipherMode.CBC;
            des.Padding = PaddingMode.None;
            des.Key = desKey;
            des.IV = iv;
            return des;
        }

        private byte[] LocalizedKey(byte[] engineId)
        {
            // The key is derived again only when none exists yet or the engine id differs.
            if (_key == null || !PrivacyMath.SameBytes(_keyEngineId, engineId))
            {
                _key = _auth.PasswordToKey(_password, engineId);
                _keyEngineId = engineId;
            }
            return _key;
        }
    }
}
