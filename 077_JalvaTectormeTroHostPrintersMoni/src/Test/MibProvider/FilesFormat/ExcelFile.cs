using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Test.MibProvider.FilesFormat
{
    /// <summary>
    /// Reads a table pasted from a spreadsheet: one OID, a tab and its value per line. Values are
    /// answered as written; the next OID is the first one of the table, in OID order, after the
    /// one asked for.
    /// </summary>
    class ExcelFile : Snmp, ISnmpHelper
    {
        private readonly SortedDictionary<string, string> _values = new SortedDictionary<string, string>(new OidComparer());

        public ExcelFile(string table)
        {
            using (TextReader reader = new StringReader(table))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    int tab = line.IndexOf('\t');
                    if (tab <= 0)
                        continue;

                    // A repeated OID keeps its first value.
                    string oid = Normalize(line.Substring(0, tab));
                    if (!_values.ContainsKey(oid))
                        _values.Add(oid, line.Substring(tab + 1).Trim());
                }
            }
        }

        /// <summary>
        /// The OID without spaces and without its leading dot.
        /// </summary>
        private static string Normalize(string oid)
        {
            oid = oid.Trim();
            return oid.StartsWith(".") ? oid.Substring(1) : oid;
        }

        public object GetResponse(string oid)
        {
            string value;
            return _values.TryGetValue(Normalize(oid), out value) ? value : "";
        }

        /// <summary>
        /// Moves oid to the next OID of the table (with a leading dot) and answers its value; past
        /// the last OID it answers "" and leaves oid as it was.
        /// </summary>
        public object GetNextResponse(ref string oid)
        {
            OidComparer comparer = new OidComparer();
            string current = Normalize(oid);

            foreach (KeyValuePair<string, string> entry in _values)
            {
                if (comparer.Compare(entry.Key, current) > 0)
                {
                    oid = "." + entry.Key;
                    return entry.Value;
                }
            }
            return "";
        }

        /// <summary>
        /// 0 when the OID is absent or its value is not a whole number.
        /// </summary>
        public int GetResponseInt32(string oid)
        {
            return GetResponseInt32(oid, 0);
        }

        public int GetResponseInt32(string oid, int returnDefaultValue)
        {
            int result;
            return int.TryParse(GetResponse(oid).ToString(), out result) ? result : returnDefaultValue;
        }

        public int GetNextResponseInt32(ref string oid)
        {
            int result;
            return int.TryParse(GetNextResponse(ref oid).ToString(), out result) ? result : 0;
        }

        /// <summary>
        /// Walks maxRepetitions next OIDs from the first one; keys have no leading dot.
        /// </summary>
        public object GetBulkResponse(string[] oids, int maxRepetitions)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            string oid = oids[0];

            for (int i = 0; i < maxRepetitions; i++)
            {
                string previous = oid;
                object value = GetNextResponse(ref oid);
                if (oid == previous)
                    break;

                dic[Normalize(oid)] = value.ToString();
            }

            return dic;
        }

        /// <summary>
        /// The value as space-separated hex bytes; null when the value is empty.
        /// </summary>
        public object GetResponseArray(string oid)
        {
            string hexa = GetResponse(oid).ToString();
            return !string.IsNullOrEmpty(hexa) ? hexa.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(s => Convert.ToByte(s, 16)).ToArray() : null;
        }

        /// <summary>
        /// Orders OIDs arc by arc, by number (1.3.6.1.2 before 1.3.6.1.10).
        /// </summary>
        private class OidComparer : IComparer<string>
        {
            public int Compare(string x, string y)
            {
                string[] a = x.Split('.');
                string[] b = y.Split('.');
                for (int i = 0; i < Math.Min(a.Length, b.Length); i++)
                {
                    long na, nb;
                    int result = long.TryParse(a[i], out na) && long.TryParse(b[i], out nb) ? na.CompareTo(nb) : string.CompareOrdinal(a[i], b[i]);
                    if (result != 0)
                        return result;
                }
                return a.Length.CompareTo(b.Length);
            }
        }
    }
}
