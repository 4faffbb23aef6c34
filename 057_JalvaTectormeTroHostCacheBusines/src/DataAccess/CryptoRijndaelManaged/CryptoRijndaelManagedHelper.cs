/*
 * Wraps the Rijndael class so that ciphertext travels as Base64 text. Encrypt encrypts the text,
 * turns the returned string into bytes with code page 28591 and Base64-encodes them. Decrypt
 * Base64-decodes, rebuilds the same bytes through that code page and decrypts them.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.CryptoRijndaelManaged
{
    public class CryptoRijndaelManagedHelper
    {
       

        public static string Encrypt(string item)
        {

            // Null and empty both encrypt as the empty string, which still produces one padded
            // block, so Encrypt never returns an empty string.
            if (string.IsNullOrEmpty(item))
            {
                item = "";
            }

            string encrypt = CryptoRijndaelManaged.SetCryptoRijndaelManaged(item);
            byte[] encrypt1 = Encoding.GetEncoding(28591).GetBytes(encrypt);
            encrypt = Convert.ToBase64String(encrypt1);

            return encrypt;
        }

        public static string Decrypt(string item)
        {

            // Only the exact empty string is returned unchanged; other input must be valid Base64,
            // or FromBase64String throws.
            if (item == "")
            {
                return item;
            }

            byte[] decodedBytes = Convert.FromBase64String(item);
            string decrypt = Encoding.GetEncoding(28591).GetString(decodedBytes);
            byte[] encryptedBytes = Encoding.GetEncoding(28591).GetBytes(decrypt);
            decrypt = CryptoRijndaelManaged.GetCryptoRijndaelManaged(encryptedBytes);

            return decrypt;
        }

    }
}
