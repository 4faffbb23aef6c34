/*
 * Encrypts and decrypts scoped PDUs with AES in 128-bit CFB mode, built by hand on an AES
 * encryptor in ECB mode. Encrypt takes a fresh salt from a process-wide counter and hands it back
 * as the privacy parameters, and Decrypt reads the salt from the parameters it receives. Both then
 * run Cfb, which builds the IV from engine boots, engine time and that salt. The key comes from
 * the authentication provider's PasswordToKey, localized for the engine id and cached until
 * another engine id is seen.
 */
using System;
using System.Security.Cryptography;
using System.Threading;

namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.Security
{
    /// <summary>
    /// CFB128-AES-128 privacy (usmAesCfb128Protocol, RFC 3826). The key is the first 16 octets
    /// of the localized privacy key; the IV is engine boots, engine time and the 8-octet local
    /// salt sent as msgPrivacyParameters. CFB needs no padding.
    /// </summary>
    public sealed class AESPrivacyProvider : IPrivacyProvider
    {
        /// <summary>
        /// Shared by every instance and raised atomically, so each Encrypt call in the process gets
        /// a different 64-bit salt; it starts at the current UTC tick count.
        /// </summary>
        private static long _saltCounter = DateTime.UtcNow.Ticks;

        private readonly byte[] _password;
        private readonly IAuthenticationProvider _auth;
        private byte[] _keyEngineId;
        private byte[] _key;

        public AESPrivacyProvider(OctetString password, IAuthenticationProvider auth)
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
            long counter = Interlocked.Increment(ref _saltCounter);
            byte[] salt = new byte[8];
            // The counter's high 32 bits fill salt octets 0-3 and its low 32 bits fill octets 4-7.
            PrivacyMath.WriteInt32(salt, 0, (int)(counter >> 32));
            PrivacyMath.WriteInt32(salt, 4, (int)counter);
            privacyParameters = salt;
            return Cfb(scopedPdu, engineId, engineBoots, engineTime, salt, true);
        }

        public byte[] Decrypt(byte[] encrypted, byte[] engineId, int engineBoots, int engineTime, byte[] privacyParameters)
        {
            // The salt must fill exactly the last 8 of the 16 IV octets.
            if (privacyParameters.Length != 8)
            {
                throw new SnmpException("Decryption error: malformed AES parameters.");
            }
            return Cfb(encrypted, engineId, engineBoots, engineTime, privacyParameters, false);
        }

        /// <summary>
        /// CFB with a 128-bit segment: each block is XORed with the AES encryption of the previous
        /// cipher block (the IV for the first one).
        /// </summary>
        private byte[] Cfb(byte[] input, byte[] engineId, int engineBoots, int engineTime, byte[] salt, bool encrypt)
        {
            // Only the first 16 octets of the localized key are used, so a longer key is cut; a
            // key shorter than 16 octets makes the copy throw.
            byte[] key = new byte[16];
            Array.Copy(LocalizedKey(engineId), key, 16);

            // IV layout: octets 0-3 engine boots, 4-7 engine time, 8-15 salt.
            byte[] feedback = new byte[16];
            PrivacyMath.WriteInt32(feedback, 0, engineBoots);
            PrivacyMath.WriteInt32(feedback, 4, engineTime);
            Array.Copy(salt, 0, feedback, 8, 8);

            byte[] output = new byte[input.Length];
            byte[] stream = new byte[16];
            using (Aes aes = Aes.Create())
            {
                aes.Mode = CipherMode.ECB;
                aes.Padding = PaddingMode.None;
                aes.Key = key;
                using (ICryptoTransform block = aes.CreateEncryptor())
                {
                    for (int offset = 0; offset < input.Length; offset += 16)
                    {
                        // CFB uses the block cipher only forward, so the same encryptor serves
                        // both directions.
                        block.TransformBlock(feedback, 0, 16, stream, 0);
                        // No padding: for a 37-octet input the blocks start at 0, 16 and 32, the
                        // last has count 5, and the output is 37 octets too.
                        int count = Math.Min(16, input.Length - offset);
                        for (int i = 0; i < count; i++)
                        {
                            output[offset + i] = (byte)(input[offset + i] ^ stream[i]);
                        }
                        // The next feedback is the cipher block, which is the output when
                        // encrypting and the input when decrypting.
                        Array.Copy(encrypt ? output : input, offset, feedback, 0, count);
                    }
                }
            }
            return output;
        }

        private byte[] LocalizedKey(byte[] engineId)
        {
            // The key is derived again only when none exists yet or the engine id differs, because
            // PasswordToKey hashes the stretched password each time.
            if (_key == null || !PrivacyMath.SameBytes(_keyEngineId, engineId))
            {
                _key = _auth.PasswordToKey(_password, engineId);
                _keyEngineId = engineId;
            }
            return _key;
        }
    }
}
