/*
 * Encrypts and decrypts text with Rijndael in ECB mode and PKCS7 padding, using one static key and
 * IV for both directions. CryptoRijndaelManagedHelper is the entry point. Its Encrypt runs
 * SetCryptoRijndaelManaged and Base64-encodes the cipher bytes. Its Decrypt Base64-decodes and
 * passes the bytes to GetCryptoRijndaelManaged, which drops a leading 0xFF 0xFE pair before
 * decrypting. Every step converts between text and bytes with code page 28591, so a change to that
 * code page must be made in all of them together.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Security
{
    public static class CryptoRijndaelManaged
    {
        /// <summary>
        /// Both methods read this key, so data encrypted with one key value only decrypts with the
        /// same value.
        /// </summary>
        private static byte[] KeyRijndael = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        private static byte[] IVRijndael = new byte[16];

        public static string SetCryptoRijndaelManaged(string source)
        {
            byte[] decryptedText = null;

            var rijAlg = new RijndaelManaged
            {
                Padding = PaddingMode.PKCS7,
                Mode = CipherMode.ECB
            };
            MemoryStream msEncrypt = new MemoryStream();
            CryptoStream csEncrypt = null;

            byte[] cipherText = Encoding.GetEncoding(28591).GetBytes(source);

            try
            {
                csEncrypt = new CryptoStream(msEncrypt, rijAlg.CreateEncryptor(KeyRijndael, IVRijndael), CryptoStreamMode.Write);
                csEncrypt.Write(cipherText, 0, cipherText.Length);
                // Writes the final padded block. Without it the last partial block would be
                // missing, so 5 input bytes give 16 output bytes and 16 give 32.
                csEncrypt.FlushFinalBlock();
                decryptedText = msEncrypt.ToArray();
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // Close the streams.
                csEncrypt.Close();
                msEncrypt.Close();
            }

            // Returns the raw cipher bytes as a string, not as Base64. The helper converts them
            // back to bytes with the same code page.
            return Encoding.GetEncoding(28591).GetString(decryptedText);
        }

        public static string GetCryptoRijndaelManaged(byte[] source)
        {
            // Drops a leading 0xFF 0xFE pair before decryption, so the cipher text handed to the
            // decryptor starts after it.
            var cipherText = RemoveInvalidBytes(source);
            byte[] decryptedText = null;

            var rijAlg = new RijndaelManaged
            {
                Padding = PaddingMode.PKCS7,
                Mode = CipherMode.ECB
            };
            MemoryStream msDecrypt = new MemoryStream();
            CryptoStream csDecrypt = null;

            try
            {
                csDecrypt = new CryptoStream(msDecrypt, rijAlg.CreateDecryptor(KeyRijndael, IVRijndael), CryptoStreamMode.Write);
                csDecrypt.Write(cipherText, 0, cipherText.Length);
                csDecrypt.FlushFinalBlock();
                decryptedText = msDecrypt.ToArray();
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // Close the streams.
                csDecrypt.Close();
                msDecrypt.Close();
            }

            try
            {
                return Encoding.GetEncoding(28591).GetString(decryptedText);
            }
            catch (Exception)
            {
                throw;
            }
        }

        private static byte[] RemoveInvalidBytes(byte[] bytes)
        {
            byte[] newBytes;
            // Unlike FromBase64ToString there is no length check here, so callers must pass at
            // least two bytes.
            if (bytes[0] == 0xFF && bytes[1] == 0xFE)
            {
                newBytes = new byte[bytes.Length - 2];
                Array.Copy(bytes, 2, newBytes, 0, bytes.Length - 2);
            }
            else
            {
                newBytes = new byte[bytes.Length];
                Array.Copy(bytes, newBytes, newBytes.Length);
            }

            return newBytes;
        }

    }

    public static class CryptoRijndaelManagedHelper
    {

        /// <summary>
        /// Encrypts the specified item.
        /// </summary>
        /// <param name="item">The item.</param>
        public static string Encrypt(string item)
        {
            // Null and empty input both encrypt the empty string, which yields one 16-byte padding
            // block and a 24-character Base64 result.
            if (string.IsNullOrEmpty(item))
                item = "";

            var texto = CryptoRijndaelManaged.SetCryptoRijndaelManaged(item);

            return Convert.ToBase64String(Encoding.GetEncoding(28591).GetBytes(texto));
        }

        /// <summary>
        /// Decrypts the specified item.
        /// </summary>
        /// <param name="item">The item.</param>
        public static string Decrypt(string item)
        {
            // Only the exact empty string returns early, so whitespace still reaches
            // FromBase64String.
            if (item == "")
                return item;

            var encryptedBytes = Convert.FromBase64String(item);
            // Decoding and then re-encoding with the same code page turns the Base64 payload back
            // into the byte array the decryptor expects.
            var encryptedText = Encoding.GetEncoding(28591).GetString(encryptedBytes);

            return CryptoRijndaelManaged.GetCryptoRijndaelManaged(Encoding.GetEncoding(28591).GetBytes(encryptedText));
        }
    }
}
