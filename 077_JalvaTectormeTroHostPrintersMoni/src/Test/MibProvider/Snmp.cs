/*
 * Chooses an ISnmpHelper implementation from a capture file's extension, and provides HexToString,
 * which the format classes inherit to turn space-separated hex bytes into text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JalvaTec.tormeTro.Host.PrintersMonitor.Test.MibProvider.FilesFormat;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Test.MibProvider
{
    public class Snmp
    {
        public static ISnmpHelper GetSnmpHelper(string fullPathMibFile)
        {
            // FileInfo only parses the path, and the comparison ignores case, so "A.PROBE" also
            // selects Probe; any other extension throws.
            string extension = new System.IO.FileInfo(fullPathMibFile).Extension.ToLower();

            switch (extension.ToLower())
            {
                case ".probe":
                    return new Probe(fullPathMibFile);
                case ".utilg": //abreviação de (Subagente Reasoning - UTI utility group)
                    return new Utilg(fullPathMibFile);
                default:
                    throw new Exception("Formato de arquivo de MIB desconhecido.");
            }
        }

        /// <summary>
        /// Converte um valor passado em hexa para string.
        /// </summary>
        /// <param name="value">String em hexa.</param>
        /// <returns>Valor convertido.</returns>
        public string HexToString(string value)
        {
            // One character, or two with no space, comes back untouched, so "41" stays "41" while
            // "0x41" is decoded to "A".
            if (value.Trim().Length == 1 || (!value.Trim().Contains(" ") && value.Trim().Length == 2))
                return value;

            // A value starting with "0x31" in any case is not decoded; its first five characters
            // are cut, so "0x31 ABC" gives "ABC".
            if (value.ToLower().StartsWith("0x31"))
                return value.Length > 5 ? value.Substring(5, value.Length - 5) : string.Empty;

            try
            {
                string resp = "";
                string[] tokens = value.Split(' ');
                List<byte> values = new List<byte>();
                foreach (string token in tokens)
                {
                    string s = token.ToUpper().Replace("0X", "");

                    // A token longer than two hex digits after dropping "0X" means the value is
                    // not a byte list, so the input comes back unchanged. Any parse error does the
                    // same through the catch.
                    if (s.Length > 2)
                        return value;

                    byte b = Convert.ToByte(s, 0x10);
                    values.Add(b);
                    // The bytes so far are decoded on every pass and only the last result is kept;
                    // for "41 42 00" the NUL is removed and "AB" is returned.
                    resp = Encoding.GetEncoding("iso-8859-1").GetString(values.ToArray()).Replace("anutenão", "anutenção");
                    resp = resp.Replace("\0", string.Empty);
                }
                return resp;
            }
            catch
            {
                return value;
            }
        }
    }
}
