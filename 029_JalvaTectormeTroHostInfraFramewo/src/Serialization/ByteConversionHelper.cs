/*
 * Copies a seekable stream into a byte array or a UTF-8 string, and encodes strings to UTF-8
 * bytes.
 */
using System.IO;
using System.Text;

namespace JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization
{
    public static class ByteConversionHelper
    {

        public static string WriteToString(Stream input)
        {
            return Encoding.UTF8.GetString(WriteToByteArray(input));
        }

        public static byte[] WriteToByteArray(Stream input)
        {
            // Reading Length requires a seekable stream, and a zero length leaves an empty buffer
            // and result.
            byte[] buffer = new byte[input.Length];
            using (MemoryStream ms = new MemoryStream())
            {
                int read;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, read);
                }
                var result = ms.ToArray();

                // Rewinds the stream after copying so callers can read it again from the start.
                input.Seek(0, SeekOrigin.Begin);

                return result;
            }
        }


        public static byte[] WriteToByteArray(string input)
        {
            return Encoding.UTF8.GetBytes(input.ToCharArray());
        }

    }


}
