using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace JalvaTec.Core.Security
{
    /// <summary>
    /// AES-256 encryption of texts with a key text. Each encryption uses a new random IV, stored in
    /// front of the cipher text; the result is Base64.
    /// </summary>
    public static class AesCryptography
    {
        private const int IV_SIZE = 16;

        public static string Encrypt(string text, string key)
        {
            using (Aes aes = CreateAes(key))
            {
                aes.GenerateIV();
                using (MemoryStream output = new MemoryStream())
                {
                    output.Write(aes.IV, 0, IV_SIZE);
                    using (CryptoStream stream = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        byte[] input = Encoding.UTF8.GetBytes(text);
                        stream.Write(input, 0, input.Length);
                    }
                    return Convert.ToBase64String(output.ToArray());
                }
            }
        }

        /// <summary>
        /// Decrypts a text made by <see cref="Encrypt"/> with the same key. An empty or null text
        /// decrypts to an empty string.
        /// </summary>
        public static string Decrypt(string text, string key)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            byte[] data = Convert.FromBase64String(text);
            if (data.Length < IV_SIZE)
            {
                throw new CryptographicException("The encrypted text is too short.");
            }

            using (Aes aes = CreateAes(key))
            {
                byte[] iv = new byte[IV_SIZE];
                Array.Copy(data, iv, IV_SIZE);
                aes.IV = iv;
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, IV_SIZE, data.Length - IV_SIZE));
                }
            }
        }

        private static Aes CreateAes(string key)
        {
            Aes aes = Aes.Create();
            using (SHA256 sha256 = SHA256.Create())
            {
                aes.Key = sha256.ComputeHash(Encoding.UTF8.GetBytes(key));
            }
            return aes;
        }
    }
}
