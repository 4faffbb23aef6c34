/*
 * Static helpers for requests and bytes: an exact, case-sensitive https scheme check, hex joining
 * of byte arrays and UTF-8 decoding.
 */
using System;
using Nancy;
using System.IO;
using System.Text;
using System.Collections.Generic;

namespace Jalvatec.tormetro.Host.Cache.Polices.NancyService.Utils
{
    public static partial class NancyUtils
    {
        public static bool IsHttps(NancyContext context)
        {
            return context.Request.Url.Scheme.Equals("https");
        }
        
        /// <summary>
        /// Each array becomes hyphenated hex after a space. For example, {0x01,0x0A} and {0xFF}
        /// give " 01-0A FF", and no arrays give an empty string.
        /// </summary>
        public static string JoinToString(IEnumerable<byte[]> values)
        {
            string result = String.Empty;
            foreach (byte[] value in values)
            {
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
