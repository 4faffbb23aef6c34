/*
 * Encodes text to Base64 through ISO-8859-1 bytes and swaps '/' for '_' and '+' for '.', so the
 * result contains neither of those two characters. SafeDecode reverses both swaps before decoding.
 */
using System;
using System.Text;

namespace Jalvatec.tormetro.Host.Cache.Polices.NancyService
{
    public class UrlSafeHelper
    {
        public static string SafeEncode(string item)
        {
            return Convert.ToBase64String(Encoding.GetEncoding("ISO-8859-1").GetBytes(item)).Replace('/', '_').Replace('+', '.');
        }
        public static string SafeDecode(string item)
        {
            // Empty input is returned unchanged; other input that is not valid Base64 after the
            // swaps throws FormatException.
            if (item == "")
            {
                return item;
            }
            var dec = Convert.FromBase64String(item.Replace('_', '/').Replace('.', '+'));
            return Encoding.GetEncoding("ISO-8859-1").GetString(dec);
        }
    }
}
