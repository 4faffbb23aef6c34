using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace JalvaTec.Core.Security
{
    /// <summary>
    /// Symmetric encryption of short texts (passwords, connection strings) with a key text chosen
    /// by the caller. The Rijndael key and IV are derived from the key text, so any key length
    /// works and the same key always decrypts what it encrypted. Output is Base64.
    /// </summary>
    public static class Cryptography
    {
        /// <summary>
        /// Encrypts <paramref name="text"/> with <paramref name="key"/>.
        /// </summary>
        public static string Encrypt(string key, string text)
        {
            using (SymmetricAlgorithm algorithm = CreateAlgorithm(key))
            using (ICryptoTransform encryptor = algorithm.CreateEncryptor())
            {
                return Convert.ToBase64String(Transform(encryptor, Encoding.UTF8.GetBytes(text)));
            }
        }

        /// <summary>
        /// Decrypts a text made by <see cref="Encrypt"/> with the same key. An empty or null text
        /// decrypts to an empty string; a text that is not Base64 throws
        /// <see cref="FormatException"/> and one encrypted with another key throws
        /// <see cref="CryptographicException"/>.
        /// </summary>
        public static string Decrypt(string key, string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            using (SymmetricAlgorithm algorithm = CreateAlgorithm(key))
            using (ICryptoTransform decryptor = algorithm.CreateDecryptor())
            {
                return Encoding.UTF8.GetString(Transform(decryptor, Convert.FromBase64String(text)));
            }
        }

        private static SymmetricAlgorithm CreateAlgorithm(string key)
        {
            byte[] keyBytes = Encoding.UTF8.GetBytes(key);
            SymmetricAlgorithm algorithm = new RijndaelManaged();
            using (SHA256 sha256 = SHA256.Create())
            using (MD5 md5 = MD5.Create())
            {
                algorithm.Key = sha256.ComputeHash(keyBytes);
                algorithm.IV = md5.ComputeHash(keyBytes);
            }
            return algorithm;
        }

        private static byte[] Transform(ICryptoTransform transform, byte[] input)
        {
            using (MemoryStream output = new MemoryStream())
            {
                using (CryptoStream stream = new CryptoStream(output, transform, CryptoStreamMode.Write))
                {
                    stream.Write(input, 0, input.Length);
                }
                return output.ToArray();
            }
        }
    }
}
