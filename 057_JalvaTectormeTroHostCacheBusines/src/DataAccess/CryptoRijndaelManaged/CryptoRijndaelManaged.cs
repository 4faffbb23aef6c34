/*
 * Encrypts and decrypts text with RijndaelManaged, using PKCS7 padding and ECB mode, with one
 * static key and one static IV shared by both methods. SetCryptoRijndaelManaged turns the input
 * string into bytes with code page 28591. It writes them through an encrypting CryptoStream into a
 * MemoryStream and returns the ciphertext bytes as a string, converted back with the same code
 * page. GetCryptoRijndaelManaged runs the reverse path: the bytes go through a decrypting
 * CryptoStream into a MemoryStream and are then decoded to a string. Text round-trips only while
 * both directions keep the same key, IV, mode, padding and code page.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;


namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.CryptoRijndaelManaged
{
    public class CryptoRijndaelManaged
    {
        /// <summary>
        /// Sixteen bytes, so a 128-bit key, used by both CreateEncryptor and CreateDecryptor;
        /// changing it makes earlier ciphertext unreadable.
        /// </summary>
        private static Byte[] KeyRijndael = new Byte[] {0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
		 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00};

        /// <summary>
        /// Passed to both the encryptor and the decryptor; in ECB mode the blocks are not chained,
        /// so the cipher does not use it.
        /// </summary>
        private static Byte[] IVRijndael = new Byte[16];

        public static string SetCryptoRijndaelManaged(string source)
        {
            Byte[] payload = null;
            
            string outPut = "";
            
            RijndaelManaged rijndaelManaged = new RijndaelManaged();
            rijndaelManaged.Padding = PaddingMode.PKCS7;
            // PKCS7 always adds padding: a 5-byte input gives 16 bytes, a 16-byte input gives 32,
            // and an empty input still gives 16.
            rijndaelManaged.Mode = CipherMode.ECB;

            //Configuração da criptografia
            MemoryStream memStreamEncryptedData = new MemoryStream();
            CryptoStream cryptoStreamEncyption = null;
            Byte[] srcArray = Encoding.GetEncoding(28591).GetBytes(source);
            
            try
            {
                cryptoStreamEncyption = new CryptoStream(memStreamEncryptedData,rijndaelManaged.CreateEncryptor(KeyRijndael, IVRijndael), CryptoStreamMode.Write);
                cryptoStreamEncyption.Write(srcArray, 0, srcArray.Length);
                // FlushFinalBlock pads and writes the last block; until it runs, the MemoryStream
                // lacks the final 16 bytes.
                cryptoStreamEncyption.FlushFinalBlock();

                payload = memStreamEncryptedData.ToArray();

            }
            catch (Exception err)
            {
                throw err;
            }
            finally
            {
                cryptoStreamEncyption.Close();
                memStreamEncryptedData.Close();
            }

            // The Encrypt method of the helper turns this string back into bytes with the same
            // code page, so the two conversions must stay matched.
            outPut = Encoding.GetEncoding(28591).GetString(payload);

            return outPut;



        }



        public static string GetCryptoRijndaelManaged(Byte[] source)
        {
            
            Byte[] srcArray = source;
            Byte[] decrypted = null;


            RijndaelManaged rijndaelManaged = new RijndaelManaged();
            rijndaelManaged.Padding = PaddingMode.PKCS7;
            rijndaelManaged.Mode = CipherMode.ECB;


            MemoryStream memStreamEncryptedData = new MemoryStream();
            CryptoStream cryptoStreamEncyption = null;


            try
            {
                // Decryption also writes into the CryptoStream, so the plaintext collects in
                // memStreamEncryptedData; FlushFinalBlock removes the PKCS7 padding and throws
                // CryptographicException when the padding is invalid.
                cryptoStreamEncyption = new CryptoStream(memStreamEncryptedData, rijndaelManaged.CreateDecryptor(KeyRijndael, IVRijndael), CryptoStreamMode.Write);
                cryptoStreamEncyption.Write(srcArray, 0, srcArray.Length);
                cryptoStreamEncyption.FlushFinalBlock();

                decrypted = memStreamEncryptedData.ToArray();

            }
            catch (Exception err)
            {
                throw err;
            }
            finally
            {
                cryptoStreamEncyption.Close();
                memStreamEncryptedData.Close();
            }
            try
            {
                return Encoding.GetEncoding(28591).GetString(decrypted);
            }
            catch(Exception err)
            {
                throw err;
            }

        }


    }
}
