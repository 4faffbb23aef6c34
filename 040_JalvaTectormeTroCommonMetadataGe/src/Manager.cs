/*
 * Converts text payloads to a stored form and back. SetDataFile compresses the text (none, Xceed
 * deflate or GZip) and then encrypts it (none, Rijndael ECB or TripleDES); GetDataFile undoes
 * these steps in reverse order, so both calls must get the same pair of enum values. Binary
 * results travel as strings in code page 28591 (ISO-8859-1), which maps each byte 0–255 to the
 * char with the same code, so GetBytes and GetString give back the same bytes. cmpStatusLogs4
 * skips both switches and runs a fixed Xceed-plus-Rijndael pipeline; its decoder retries with
 * other inputs when a step fails. The key and IV fields are static and shared by every cipher
 * call.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using JalvaTec.Core.ConfigurationFiles;
using Xceed.Compression;
using Xceed.Compression.Formats;

namespace JalvaTec.tormeTro.Common.Metadata.General
{
    #region Crypto Enuns

    /// <summary>
    /// Picks the cipher step for GetDataFile and SetDataFile; crtNone passes the data through
    /// unchanged.
    /// </summary>
    public enum CryptographyMethod
    {
        crtNone,
        crtRijndaelManaged,
        crtTripleDES
    }
    #endregion

    #region Compression Enum

    /// <summary>
    /// Picks the compression step. cmpStatusLogs4 sends both GetDataFile and SetDataFile down the
    /// NSL4 path before either switch runs, and that path never reads the CryptographyMethod
    /// argument.
    /// </summary>
    public enum CompressionMethod
    {
        cmpXceedCompressionFormats = -2,
        cmpStatusLogs4 = -1,
        cmpNone = 0,
        cmpGZipStream = 1
    }
    #endregion

    /// <summary>
    /// Every member is static, so the only state is the key and IV fields below, which all callers
    /// share.
    /// </summary>
    public class Manager
    {
        /// <summary>
        /// Sixteen-byte Rijndael key used by every Rijndael encrypt and decrypt in this class, so
        /// data from SetDataFile can be read back only with this same key.
        /// </summary>
        private static byte[] KeyRijndael = new byte[] { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0A, 0x0B, 0x0C, 0x0D, 0x0E, 0x0F, 0x10 };
        /// <summary>
        /// Sixteen-byte IV passed to every Rijndael transform; each of those transforms is set to
        /// ECB mode, which does not use an IV.
        /// </summary>
        private static byte[] IVRijndael = new byte[16];
        
        /// <summary>
        /// Twenty-four-byte key, the three-key size for TripleDES, shared by SetCryptoTripleDES and
        /// GetCryptoTripleDES.
        /// </summary>
        private static byte[] KeyTripleDES = new byte[] { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0A, 0x0B, 0x0C, 0x0D, 0x0E, 0x0F, 0x10, 0x11, 0x12, 0x13, 0x14, 0x15, 0x16, 0x17, 0x18 };
        /// <summary>
        /// Eight bytes, the TripleDES block size; the TripleDES provider keeps its default CBC
        /// mode, so encryption and decryption must both use this IV.
        /// </summary>
        private static byte[] IVTripleDES = new byte[] { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };

        #region GetDataFile
        /// <summary>
        /// Undoes SetDataFile: source is a file path when isFile is true, and otherwise the stored
        /// text itself. Decryption runs before decompression because SetDataFile compresses first
        /// and encrypts second. A compression value outside the listed cases leaves returnData
        /// empty, so the method returns an empty string.
        /// </summary>
        public static string GetDataFile(string source, bool isFile, CompressionMethod compressionMethod, CryptographyMethod cryptographyMethod)
        {
            //Handle NSL4 exception
            if (compressionMethod == CompressionMethod.cmpStatusLogs4)
                return GetDataFileNSL4(source, isFile);

            #region Read File
            string sourceDecrypt = string.Empty;
            byte[] bytes = null;
            if (isFile)
            {
                // The whole file is read as raw bytes; it is not treated as text until the cipher
                // step.
                FileStream fs = File.OpenRead(source);
                bytes = new byte[fs.Length];
                fs.Read(bytes, 0, bytes.Length);
                fs.Close();
            }
            else
                bytes = System.Text.Encoding.GetEncoding(28591).GetBytes(source);

            #region Crypto
            // Each branch returns a 28591 string, so the compression step can rebuild the exact
            // bytes; for example, bytes {0xC3, 0x80} become the two chars U+00C3 and U+0080, not
            // one decoded letter.
            switch (cryptographyMethod)
            {
                case CryptographyMethod.crtNone:
                    sourceDecrypt = System.Text.Encoding.GetEncoding(28591).GetString(bytes);
                    break;
                case CryptographyMethod.crtRijndaelManaged:
                    sourceDecrypt = GetCryptoRijndaelManaged(bytes);
                    break;
                case CryptographyMethod.crtTripleDES:
                    sourceDecrypt = GetCryptoTripleDES(bytes);
                    break;
            }
            #endregion

            #region Compress
            // The helpers called here decompress, despite their names; cmpStatusLogs4 never gets
            // here because of the early return.
            string returnData = string.Empty;
            switch (compressionMethod)
            {
                case CompressionMethod.cmpNone:
                    returnData = sourceDecrypt;
                    break;
                case CompressionMethod.cmpXceedCompressionFormats:
                    returnData = GetCompressXceedCompressionFormats(sourceDecrypt);
                    break;
                case CompressionMethod.cmpGZipStream:
                    returnData = GetCompressGzipStream(sourceDecrypt);
                    break;
            }
            #endregion

            return returnData;
            #endregion
        }

        #region NSL4-Particularity
        /// <summary>
        /// Reads data written by SetDataFileNSL4: Rijndael ECB decryption, then Xceed
        /// decompression. It prepares more than one candidate byte array. When decryption or
        /// decompression throws, that step is retried with the other decryptor and input, and only
        /// a second failure is passed to the caller.
        /// </summary>
        private static string GetDataFileNSL4(string source, bool isFile)
        {
            #region Read File
            byte[] bytes, usbBytes;
            if (isFile)
            {
                // A file is first read as text and re-encoded with Encoding.Default; the raw-byte
                // read happens only if decrypting these bytes throws.
                bytes = ReadCommonFiles(source);
                usbBytes = null;
            }
            else
            {
                // First candidate for string input: one byte per char in 28591, with a leading FF
                // FE pair removed.
                bytes = System.Text.Encoding.GetEncoding(28591).GetBytes(source);

                bytes = RemoveInvalidBytes(bytes);

                // Second candidate: the same string encoded with Encoding.Default. It is used only
                // by the fallback decryptions.
                usbBytes = System.Text.Encoding.Default.GetBytes(source);
                usbBytes = RemoveInvalidBytes(usbBytes);
            }
            #endregion

            #region Decrypt
            byte[] Bytes = null;
            // GetDecryptedEncoding closes this stream, and at most one call ever gets it. The
            // decrypt fallback and the decompress fallback choose opposite helpers based on
            // isDefault, so the closed stream is never written a second time.
            MemoryStream mStream = new MemoryStream();
            RijndaelManaged RMEncrypt = new RijndaelManaged();
            // With PKCS7 padding, a wrong decryption usually surfaces as an exception from
            // FlushFinalBlock; for example, 33 input bytes are not a multiple of the 16-byte
            // block. That exception is what starts the fallbacks below.
            RMEncrypt.Padding = PaddingMode.PKCS7;
            RMEncrypt.Mode = CipherMode.ECB;
            // Records whether the first decryption succeeded. It also decides which decryptor the
            // decompress fallback uses and how the final bytes are decoded to text.
            bool isDefault = false;

            try
            {
                Bytes = GetDecryptedDefault(RMEncrypt, bytes);
                isDefault = true;
            }
            catch (Exception)
            {
                try
                {
                    if (isFile)
                    {
                        // For files, the fallback rereads the file as raw bytes and overwrites
                        // bytes, so a later GetDecryptedDefault retry also gets these raw bytes.
                        bytes = ReadUSBFiles(source);
                        Bytes = GetDecryptedEncoding(mStream, RMEncrypt, bytes);
                    }
                    else
                        Bytes = GetDecryptedEncoding(mStream, RMEncrypt, usbBytes);
                    isDefault = false;
                }
                catch(Exception ex)
                {
                    throw ex;
                }
            }
            #endregion

            #region Decompress
            byte[] BytesDecompressed = null;
            try
            {
                // Both Xceed licensers get the key before any Xceed call; each Xceed use in this
                // class sets the same pair first.
                Xceed.Compression.Licenser.LicenseKey = "<XCEED-LICENSE-KEY>";
                Xceed.Compression.Formats.Licenser.LicenseKey = "<XCEED-LICENSE-KEY>";

                // If decompression throws, for example because the decrypted bytes are not a valid
                // Xceed stream, the catch retries with the decryptor that has not run yet.
                BytesDecompressed = XceedCompressedStream.Decompress(Bytes, 0, Bytes.Length);
            }
            catch (Exception)
            {
                try
                {
                    // isDefault is not changed here, so the final text decoding still depends on
                    // which decryption succeeded first.
                    if (isDefault)
                    {
                        if (isFile)
                            Bytes = GetDecryptedEncoding(mStream, RMEncrypt, bytes);
                        else
                            Bytes = GetDecryptedEncoding(mStream, RMEncrypt, usbBytes);
                    }
                    else
                        Bytes = GetDecryptedDefault(RMEncrypt, bytes);

                    BytesDecompressed = XceedCompressedStream.Decompress(Bytes, 0, Bytes.Length);
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
            #endregion

            try
            {
                // If the first decryption succeeded, the plaintext is read as Encoding.Default
                // text; otherwise it is read as 28591. The two results can differ for bytes above
                // 0x7F.
                if (isDefault == true)
                    return System.Text.Encoding.Default.GetString(BytesDecompressed);
                else
                    return System.Text.Encoding.GetEncoding(28591).GetString(BytesDecompressed);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #region NSL4-Helpers
        /// <summary>
        /// Performs the same Rijndael decryption as GetDecryptedDefault, but writes into the
        /// caller's stream and closes it, so each stream can serve only one call. ToArray is read
        /// after FlushFinalBlock, so the last block, with its padding removed, is included.
        /// </summary>
        private static byte[] GetDecryptedEncoding(MemoryStream memStream, RijndaelManaged objRijndaelManaged, byte[] objBYTES)
        {
            CryptoStream objCryptoStream = new CryptoStream(memStream, objRijndaelManaged.CreateDecryptor(KeyRijndael, IVRijndael), CryptoStreamMode.Write);

            objCryptoStream.Write(objBYTES, 0, objBYTES.Length);
            // FlushFinalBlock removes the PKCS7 padding: 32 ciphertext bytes whose last block
            // decrypts to sixteen 0x10 bytes yield 16 plaintext bytes. A bad length or bad padding
            // throws here.
            objCryptoStream.FlushFinalBlock();

            byte[] retDecrypt = memStream.ToArray();

            objCryptoStream.Close();
            memStream.Close();

            return retDecrypt;
        }

        /// <summary>
        /// Decrypts into a new MemoryStream, so this helper can be called any number of times.
        /// </summary>
        private static byte[] GetDecryptedDefault(RijndaelManaged objRijndaelManaged, byte[] objBYTES)
        {
            MemoryStream objMemoryStream = new MemoryStream();
            
            CryptoStream objCryptoStream = new CryptoStream(objMemoryStream, objRijndaelManaged.CreateDecryptor(KeyRijndael, IVRijndael), CryptoStreamMode.Write);
            objCryptoStream.Write(objBYTES, 0, objBYTES.Length);
            objCryptoStream.FlushFinalBlock();
            
            byte[] retDecrypt = objMemoryStream.ToArray();

            objCryptoStream.Close();
            objMemoryStream.Close();

            return retDecrypt;
        }
        #endregion
        #endregion

        #region Crypto
        /// <summary>
        /// Removes a leading FF FE pair, then decrypts with the same Rijndael ECB and PKCS7
        /// settings as SetCryptoRijndaelManaged. The plaintext is returned as 28591 chars so the
        /// compression step can recover the bytes.
        /// </summary>
        private static string GetCryptoRijndaelManaged(byte[] source)
        {
            byte[] bytes = RemoveInvalidBytes(source);

            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            RijndaelManaged RMCrypto = new RijndaelManaged();
            RMCrypto.Padding = PaddingMode.PKCS7;
            RMCrypto.Mode = CipherMode.ECB;
            CryptoStream cs = null;
            byte[] decBytes = null;

            try
            {
                cs = new CryptoStream(ms, RMCrypto.CreateDecryptor(KeyRijndael, IVRijndael), CryptoStreamMode.Write);
                cs.Write(bytes, 0, bytes.Length);
                cs.FlushFinalBlock();
                decBytes = ms.ToArray();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                cs.Close();
                ms.Close();
            }

            string dec;
            try
            {
                dec = System.Text.Encoding.GetEncoding(28591).GetString(decBytes);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            
            return dec;
        }

        /// <summary>
        /// Undoes SetCryptoTripleDES using the provider's default mode and padding. Unlike the
        /// Rijndael path, it does not remove an FF FE prefix. Read mode pulls the decrypted bytes
        /// through the StreamReader, whose 28591 decoding gives one char per byte.
        /// </summary>
        private static string GetCryptoTripleDES(byte[] source)
        {
            TripleDESCryptoServiceProvider objDES = new TripleDESCryptoServiceProvider();
            string bytes = string.Empty;
            try
            {
                using (MemoryStream msDecrypt = new MemoryStream(source))
                {
                    using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, objDES.CreateDecryptor(KeyTripleDES, IVTripleDES), CryptoStreamMode.Read))
                    {
                        using (StreamReader srDecrypt = new StreamReader(csDecrypt, System.Text.Encoding.GetEncoding(28591)))
                        {
                            bytes = srDecrypt.ReadToEnd();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return bytes;
        }
        #endregion

        #region Compress
        /// <summary>
        /// Decompresses: converts the 28591 text back to bytes, removes a leading FF FE pair,
        /// inflates with Xceed and returns the result as 28591 chars.
        /// </summary>
        private static string GetCompressXceedCompressionFormats(string source)
        {
            byte[] bytes = System.Text.Encoding.GetEncoding(28591).GetBytes(source);
            byte[] bytesCompress = RemoveInvalidBytes(bytes);

            Xceed.Compression.Licenser.LicenseKey = "<XCEED-LICENSE-KEY>";
            Xceed.Compression.Formats.Licenser.LicenseKey = "<XCEED-LICENSE-KEY>";
            
            byte[] BytesDecompressed = null;
            try
            {
                BytesDecompressed = XceedCompressedStream.Decompress(bytesCompress, 0, bytesCompress.Length);
                return System.Text.Encoding.GetEncoding(28591).GetString(BytesDecompressed);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Decompresses GZip data held as 28591 chars. Each inflated byte is appended as the char
        /// with the same code, which is the same as 28591 decoding; for example, byte 0xE9 becomes
        /// U+00E9.
        /// </summary>
        private static string GetCompressGzipStream(string sourceDecrypt)
        {
            byte[] bytes = System.Text.Encoding.GetEncoding(28591).GetBytes(sourceDecrypt);
            System.Text.StringBuilder sb = new System.Text.StringBuilder(sourceDecrypt.Length);

            int ch = 0;

            try
            {
                using (MemoryStream msFile = new MemoryStream(bytes))
                {
                    using (GZipStream gzFile = new GZipStream(msFile, System.IO.Compression.CompressionMode.Decompress))
                    {
                        sb = new System.Text.StringBuilder(sourceDecrypt.Length);
                        // ReadByte returns -1 only at the end of the stream, so every byte value
                        // from 0 to 255 is appended, including 0x00.
                        while ((ch = gzFile.ReadByte()) != -1)
                        {
                            sb.Append((char)ch);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return sb.ToString();
        }
        #endregion
        #endregion

        #region SetDataFile
        /// <summary>
        /// Compresses and then encrypts; GetDataFile depends on this order because it decrypts
        /// first and then decompresses. An unlisted compression value makes result empty, and an
        /// unlisted cryptography value returns null.
        /// </summary>
        public static string SetDataFile(string source, CompressionMethod compressionMethod, CryptographyMethod cryptographyMethod)
        {
            //Handle NSL4 exception
            if (compressionMethod == CompressionMethod.cmpStatusLogs4)
                return SetDataFileNSL4(source);

            #region Compress
            string result = string.Empty;
            switch (compressionMethod)
            {
                case CompressionMethod.cmpNone:
                    result = source;
                    break;
                case CompressionMethod.cmpXceedCompressionFormats:
                    result = SetCompressXceedCompressionFormats(source);
                    break;
                case CompressionMethod.cmpGZipStream:
                    result = SetCompressGZipStream(source);
                    break;
            }
            #endregion

            #region Crypto
            string returnData = null;
            switch (cryptographyMethod)
            {
                case CryptographyMethod.crtNone:
                    returnData = result;
                    break;
                case CryptographyMethod.crtRijndaelManaged:
                    returnData = SetCryptoRijndaelManaged(result);
                    break;
                case CryptographyMethod.crtTripleDES:
                    returnData = SetCryptoTripleDES(result);
                    break;
            }
            #endregion

            return returnData;
        }

        #region NSL4-Particularity
        /// <summary>
        /// Fixed pipeline for cmpStatusLogs4: text to 28591 bytes, Xceed deflate at the highest
        /// level, Rijndael ECB with PKCS7, and the ciphertext returned as 28591 chars.
        /// </summary>
        private static string SetDataFileNSL4(string dataContent)
        {
            byte[] BytesCompressed = null;
            byte[] BytesEncrypted = null;
            MemoryStream mStream = new MemoryStream();
            RijndaelManaged RMEncrypt = new RijndaelManaged();
            RMEncrypt.Padding = PaddingMode.PKCS7;
            RMEncrypt.Mode = CipherMode.ECB;

            #region Compress
            // Chars above U+00FF have no byte in 28591 and become '?' (0x3F) before compression.
            byte[] bytes = System.Text.Encoding.GetEncoding(28591).GetBytes(dataContent);

            Xceed.Compression.Licenser.LicenseKey = "<XCEED-LICENSE-KEY>";
            Xceed.Compression.Formats.Licenser.LicenseKey = "<XCEED-LICENSE-KEY>";

            byte[] tmpCompressed = XceedCompressedStream.Compress(bytes, 0, bytes.Length, Xceed.Compression.CompressionMethod.Deflated, Xceed.Compression.CompressionLevel.Highest);

            BytesCompressed = tmpCompressed;
            #endregion

            #region Crypto
            CryptoStream csEncrypt = new CryptoStream(mStream, RMEncrypt.CreateEncryptor(KeyRijndael, IVRijndael), CryptoStreamMode.Write);

            // PKCS7 pads to the next multiple of 16 and adds a full block when the input already
            // fits: 20 compressed bytes become 32, and 32 become 48.
            csEncrypt.Write(BytesCompressed, 0, BytesCompressed.Length);
            csEncrypt.FlushFinalBlock();

            // Read after FlushFinalBlock so the padded last block is included.
            BytesEncrypted = mStream.ToArray();

            mStream.Close();
            csEncrypt.Close();
            #endregion

            // 28591 gives one char per ciphertext byte; GetDataFileNSL4 reverses this through its
            // first, 28591-based candidate for string input.
            return System.Text.Encoding.GetEncoding(28591).GetString(BytesEncrypted);
        }
        #endregion

        #region Compress
        /// <summary>
        /// Reverse of GetCompressXceedCompressionFormats: deflates the 28591 bytes with Xceed at
        /// the highest level and returns the compressed bytes as 28591 chars.
        /// </summary>
        private static string SetCompressXceedCompressionFormats(string source)
        {
            byte[] bytes = System.Text.Encoding.GetEncoding(28591).GetBytes(source);

            Xceed.Compression.Licenser.LicenseKey = "<XCEED-LICENSE-KEY>";
            Xceed.Compression.Formats.Licenser.LicenseKey = "<XCEED-LICENSE-KEY>";

            return System.Text.Encoding.GetEncoding(28591).GetString(XceedCompressedStream.Compress(bytes, 0, bytes.Length, Xceed.Compression.CompressionMethod.Deflated, Xceed.Compression.CompressionLevel.Highest));
        }
        #endregion

        #region Crypto
        /// <summary>
        /// Encrypts the 28591 bytes with the shared Rijndael key in ECB mode with PKCS7 padding,
        /// and returns the ciphertext as 28591 chars. The output length is the next multiple of 16
        /// above the input length: 5 bytes give 16, and 16 give 32.
        /// </summary>
        private static string SetCryptoRijndaelManaged(string source)
        {
            byte[] returnData = null;
            RijndaelManaged RMCrypto = new RijndaelManaged();
            RMCrypto.Padding = PaddingMode.PKCS7;
            RMCrypto.Mode = CipherMode.ECB;
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            CryptoStream cs = null;
            byte[] encBytes = System.Text.Encoding.GetEncoding(28591).GetBytes(source);
            try
            {
                cs = new CryptoStream(ms, RMCrypto.CreateEncryptor(KeyRijndael, IVRijndael), CryptoStreamMode.Write);
                cs.Write(encBytes, 0, encBytes.Length);
                cs.FlushFinalBlock();
                returnData = ms.ToArray();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                cs.Close();
                ms.Close();
            }

            return System.Text.Encoding.GetEncoding(28591).GetString(returnData);
        }

        /// <summary>
        /// Encrypts with the shared key and IV in the provider's default CBC mode with PKCS7
        /// padding, so the output grows to the next multiple of 8 above the input length: 10 bytes
        /// give 16, and 8 give 16.
        /// </summary>
        private static string SetCryptoTripleDES(string source)
        {
            TripleDESCryptoServiceProvider objDES = new TripleDESCryptoServiceProvider();
            byte[] returnData = null;

            try
            {
                using (MemoryStream msDecrypt = new MemoryStream())
                {
                    using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, objDES.CreateEncryptor(KeyTripleDES, IVTripleDES), CryptoStreamMode.Write))
                    {
                        byte[] encBytes = System.Text.Encoding.GetEncoding(28591).GetBytes(source);
                        csDecrypt.Write(encBytes, 0, encBytes.Length);
                        csDecrypt.FlushFinalBlock();
                        // Read inside the using blocks, after FlushFinalBlock has written the
                        // final padded block.
                        returnData = msDecrypt.ToArray();
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return System.Text.Encoding.GetEncoding(28591).GetString(returnData);
        }
        #endregion

        #region Compress
        /// <summary>
        /// Reverse of GetCompressGzipStream: gzips the 28591 bytes and returns the compressed
        /// stream as 28591 chars.
        /// </summary>
        private static string SetCompressGZipStream(string source)
        {
            byte[] bytes = System.Text.Encoding.GetEncoding(28591).GetBytes(source);
            string returnData = string.Empty;
            try
            {
                using (MemoryStream mem = new MemoryStream())
                {
                    using (GZipStream gz = new GZipStream(mem, System.IO.Compression.CompressionMode.Compress))
                    {
                        gz.Write(bytes, 0, bytes.Length);
                        // Closing the GZipStream writes its last deflate block and trailer into
                        // mem; reading mem before this would give a truncated archive. Close also
                        // closes mem, but MemoryStream.ToArray still works on a closed stream.
                        gz.Close();
                        returnData = System.Text.Encoding.GetEncoding(28591).GetString(mem.ToArray());
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return returnData;
        }
        #endregion
        #endregion

        #region GetDate
        /// <summary>
        /// Returns the current UTC time moved by a whole number of hours read from
        /// ServerConfiguration under the Delay key, with 0 passed as the second argument. For
        /// example, 14:00 UTC with a Delay of -3 returns 11:00. AddHours keeps DateTimeKind.Utc.
        /// </summary>
        public static DateTime GetDate()
        {
            DateTime returnData = DateTime.Now;
            returnData = returnData.ToUniversalTime();
            return returnData.AddHours(ServerConfiguration.Instance.GetValue<int>(BasicServerConfigurationKeys.Delay, 0));
        }
        #endregion

        #region General
        #region NSL4-Helpers
        /// <summary>
        /// Reads the file as text (UTF-8, or whatever encoding a byte order mark indicates),
        /// re-encodes it with Encoding.Default, whose code page depends on the machine and runtime,
        /// and then removes a leading FF FE pair.
        /// </summary>
        private static byte[] ReadCommonFiles(string filePath)
        {
            StreamReader objFile = new StreamReader(filePath, System.Text.Encoding.UTF8);

            byte[] bytes = System.Text.Encoding.Default.GetBytes(objFile.ReadToEnd());
            objFile.Close();

            return RemoveInvalidBytes(bytes);
        }

        /// <summary>
        /// Returns raw file bytes with no text decoding, minus a leading FF FE pair; only the NSL4
        /// decrypt fallback uses it.
        /// </summary>
        private static byte[] ReadUSBFiles(string filePath)
        {
            FileStream fs = File.OpenRead(filePath);
            byte[] bytes = new byte[fs.Length];
            fs.Read(bytes, 0, bytes.Length);
            fs.Close();

            return RemoveInvalidBytes(bytes);
        }
        #endregion

        #region RemoveInvalidBytes
        /// <summary>
        /// Removes a leading FF FE pair (the UTF-16 little-endian byte order mark) and otherwise
        /// returns a copy of the same length; the input array is never modified. For example, {FF,
        /// FE, 41, 00} gives {41, 00}, while {41, FF, FE} is copied unchanged. An empty array
        /// throws IndexOutOfRangeException, and so does a single 0xFF byte. Any other single byte
        /// is copied, because &amp;&amp; stops after the first test.
        /// </summary>
        private static byte[] RemoveInvalidBytes(byte[] bytes)
        {
            byte[] bytesReturn = null;

            if ((bytes[0] == 0xff) && (bytes[1] == 0xfe))
            {
                bytesReturn = new byte[bytes.Length - 2];
                Array.Copy(bytes, 2, bytesReturn, 0, bytes.Length - 2);
            }
            else
            {
                bytesReturn = new byte[bytes.Length];
                Array.Copy(bytes, bytesReturn, bytesReturn.Length);
            }

            return bytesReturn;
        }
        #endregion
        #endregion
    }
}
