using System;
using System.Security.Cryptography;
using System.Text;

namespace JalvaTec.Core.Security
{
    /// <summary>
    /// Hash of a text, as upper-case hexadecimal pairs joined by '-' (e.g. "9E-10-7D-...").
    /// </summary>
    public static class Hash
    {
        public static string CreateHash(string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(text)));
            }
        }
    }
}
