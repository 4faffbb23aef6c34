/*
 * Decodes a Base64 string to text with code page 28591, dropping a leading 0xFF 0xFE byte pair
 * first. For example, bytes FF FE 41 leave only 0x41 to decode.
 */
using System;
using System.Text;

namespace JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Converter
{
    public static class StringConverterExtension
    {
        public static string FromBase64ToString(this string content)
        {
            var result = string.Empty;
            try
            {
                var value = Convert.FromBase64String(content);

                byte[] newBytes;
                // The length check lets empty or one-byte payloads skip the strip instead of
                // failing on the index.
                if (value.Length >= 2 && value[0] == 0xFF && value[1] == 0xFE)
                {
                    newBytes = new byte[value.Length - 2];
                    System.Array.Copy(value, 2, newBytes, 0, value.Length - 2);
                }
                else
                {
                    newBytes = new byte[value.Length];
                    System.Array.Copy(value, newBytes, newBytes.Length);
                }

                result = Encoding.GetEncoding(28591).GetString(newBytes);
            }
            catch (Exception ex)
            {
                // Any failure, such as invalid Base64, is rethrown as a plain Exception that keeps
                // the original as its inner exception.
                throw new Exception(string.Format("Não foi possível converter o base64 para string: {0}", ex.Message), ex);
            }

            return result;
        }
    }
}
