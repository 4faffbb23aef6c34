using System;
using Nancy;
using System.IO;
using System.Text;
using System.Collections.Generic;

namespace Jalvatec.tormetro.Host.Cache.Polices.NancyService.Utils
{
    public static class NancyUtils
    {
        public static bool IsHttps(NancyContext context)
        {
            // Compares case-sensitively, so only the lowercase scheme "https" matches.
            return context.Request.Url.Scheme.Equals("https");
        }
        
        /// <summary>
        /// Always returns a list holding exactly one string, the whole request body, which is empty
        /// when no body was posted.
        /// </summary>
        public static List<string> GetPostParameters(Request request)
        {
            string rawData = null;
            List<string> lista = new List<string>();

            var reader = new StreamReader(request.Body);
            {
                rawData = ByteReaderHelper.ReadFully(reader.BaseStream);
                lista.Add(rawData);
            }

            return lista;
        }
        
        public static string JoinToString(IEnumerable<byte[]> values)
        {
            string result = String.Empty;
            foreach (byte[] value in values)
            {
                // Each array is preceded by a space, so output starts with " "; an empty sequence
                // gives an empty string.
                result += " " + BitConverter.ToString(value);
            }
            return result;
        }
        
        public static string ConvertByte(Byte[] values)
        {
            return System.Text.Encoding.UTF8.GetString(values);
        }
    }
}
