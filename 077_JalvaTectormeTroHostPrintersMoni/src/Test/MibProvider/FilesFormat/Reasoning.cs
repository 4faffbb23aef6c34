/*
 * Serves SNMP-style lookups from an XML-like capture held whole in _xmlMib, where each entry has
 * an oid="..." attribute followed by a <Value><![CDATA[...]]></Value> element.
 * GetResponseWithoutHexConverter extracts the raw CDATA value for one OID. GetResponse adds
 * per-OID cleanup and HexToString. GetNextResponse finds the next oid attribute in the text and
 * passes it to GetResponse. GetResponseInt32, GetBulkResponse and GetResponseArray are built on
 * these.
 */
using System.Text;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Test.MibProvider.FilesFormat
{
    class Reasoning : Snmp, ISnmpHelper
    {
        private string _fullPathMibFile;
        private string _xmlMib;
        private Dictionary<string, string> valores;

        #region Constructors
        public Reasoning(string fullPathMibFile)
        {
            _fullPathMibFile = fullPathMibFile;
            _xmlMib = System.IO.File.ReadAllText(_fullPathMibFile);
        }

        public Reasoning(byte[] PhysicalFile)
        {
            _xmlMib = Encoding.GetEncoding(28591).GetString(PhysicalFile);
        }
        #endregion

        private object GetResponseWithoutHexConverter(string oid)
        {
            // A leading ".." collapses to a single dot; other forms are searched as given.
            oid = oid.StartsWith("..") ? oid.Remove(1, 1) : oid;

            int indexOid = _xmlMib.IndexOf(oid);

            // A match at index 0 or 1 counts as not found, the same as -1.
            if (indexOid > 1)
            {
                char nextValue = _xmlMib[indexOid + oid.Length];
                // Rejects a match that runs on into a longer OID, such as ".1.3.6.1.2" inside
                // ".1.3.6.1.25", and returns "" without searching further.
                if (Char.IsDigit(nextValue) || nextValue.Equals('.'))
                {
                    return "";
                }

                // Takes the first CDATA value after the match, so each value must come after its
                // OID in the text.
                int startAux = _xmlMib.IndexOf("<Value><![CDATA[", indexOid + oid.Length) + ("<Value><![CDATA[").Length;

                int endAux = _xmlMib.IndexOf("]]></Value>", startAux);

                string resultAux = _xmlMib.Substring(startAux, endAux - startAux);
                resultAux = resultAux.Replace("\0", "");

                if (oid.Contains(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.8.0"))
                {
                    resultAux = resultAux.Replace("0x", "").Replace("0X", "");
                    return resultAux;
                }

                // A number in parentheses wins over the text: "idle(3)" returns the boxed int 3,
                // while "idle(x)" returns the whole string.
                if (resultAux.Contains("("))
                {
                    int start = resultAux.IndexOf("(") + 1;
                    int end = resultAux.IndexOf(")");

                    string valorDecimal = resultAux.Substring(start, end - start);
                    int intValue;
                    if (int.TryParse(valorDecimal, out intValue))
                    {
                        return intValue;
                    }
                    else
                    {
                        return resultAux;
                    }
                }
                else
                {
                    return resultAux;
                }
            }
            else
            {
                return "";
            }
        }

        public object GetResponse(string oid)
        {
            // An int from the parenthesis rule becomes its decimal text here, so 3 becomes "3".
            string result = GetResponseWithoutHexConverter(oid).ToString();

            if (oid.Contains("1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.8.0")) //Serial
            {
                return result;
            }


            if (oid.Contains(".1.3.6.1.4.1.1248.1.2.2.1.1.1.4.1")) // Memoria RAM
            {
                return result;
            }


            if (oid.Contains(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.10.0")) // PAGINAS TOTAIS
            {
                return result;
            }

            if (oid.Contains(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.5.0") || oid.Contains(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.6.0")) // firmware de origem, Firmware Atual
            {
                // Contains looks anywhere in the text, but Remove drops the first two characters,
                // so "0x" is expected to lead.
                if (result.Contains("0x"))
                {
                    result = result.Remove(0, 2);
                }

                return result;
            }

            return HexToString(result);
        }

        public object GetNextResponse(ref string oid)
        {
            if (!oid.StartsWith("."))
                oid = "." + oid;

            int indexOid = _xmlMib.IndexOf("oid=\"" + oid);
            if (indexOid < 0)
                return "";
            indexOid += "oid=\"".Length;

            // Any character other than the closing quote means the search hit the front of a
            // longer OID, such as ".1.3.6" in ".1.3.6.1"; that longer OID is taken as the next
            // one.
            if (_xmlMib[indexOid + oid.Length] != '"')// esta aqui por causa da equipamento xyz que tem um oid seguido do outro ex (oid1="..."oid2="")
            {
                int indexEndOid = _xmlMib.IndexOf("\"", indexOid);
                oid = _xmlMib.Substring(indexOid, indexEndOid - indexOid);
                return GetResponse(oid);
            }

            // Otherwise the next OID is the following oid attribute in the text, and the ref
            // parameter passes it back to the caller.
            int start = _xmlMib.IndexOf("oid=\"", indexOid + oid.Length);
            if (start < 0)
                return "";
            start += "oid=\"".Length;

            int end = _xmlMib.IndexOf("\"", start);

            oid = _xmlMib.Substring(start, end - start);
            return GetResponse(oid);
        }

        public int GetResponseInt32(string oid)
        {
            try
            {
                // Empty or non-numeric text makes Convert.ToInt32 throw, and the catch turns that
                // into 0.
                return Convert.ToInt32(GetResponse(oid).ToString());
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public int GetResponseInt32(string oid, int returnDefaultValue)
        {
            throw new NotSupportedException();
        }

        public int GetNextResponseInt32(ref string oid)
        {
            throw new NotSupportedException();
        }

        public object GetBulkResponse(string[] oids, int maxRepetitions)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();

            string oid = oids[0];

            string realOid = "";
            // Each GetNextResponse call moves oid forward through the ref parameter. Keys drop the
            // leading dot, and empty values and repeated keys are skipped.
            for (int i = 0; i < maxRepetitions; i++)
            {
                object valor = GetNextResponse(ref oid);
                if (oid.StartsWith("."))
                    realOid = oid.Remove(0, 1);

                if (!dic.ContainsKey(realOid) && !string.IsNullOrEmpty(valor.ToString()))
                    dic.Add(realOid, valor.ToString());
            }

            return dic;
        }

        public object GetResponseArray(string oid)
        {
            // Uses the raw value without hex conversion, so "41 42" becomes { 0x41, 0x42 }.
            string hexa = GetResponseWithoutHexConverter(oid).ToString();
            // Divide a string em Array de strings byte
            return !string.IsNullOrEmpty(hexa) ? (from s in hexa.Split(' ') select Convert.ToByte(s, 16)).ToArray() : null;
        }
    }
}
