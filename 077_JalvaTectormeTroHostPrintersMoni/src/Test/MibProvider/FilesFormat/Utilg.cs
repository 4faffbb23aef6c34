/*
 * Answers SNMP-style queries from a walk dump loaded once, from a path or from raw bytes, into one
 * string. GetResponse and GetResponseInt32 cut a value from the line holding the first occurrence
 * of the OID. GetNextResponse returns the value on the following line and moves the caller's OID
 * forward. GetBulkResponse repeats that step, and GetResponseArray turns a GetResponse result into
 * bytes.
 */
using JalvaTec.tormeTro.Host.PrintersMonitor.Communication;
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Test.MibProvider.FilesFormat
{
    class Utilg : Snmp, ISnmpHelper
    {

        private string _fullPathMibFile;
        /// <summary>
        /// Every query method searches this string; nothing changes it after construction.
        /// </summary>
        private string text;
        public Utilg(string fullPathMibFile)
        {

            _fullPathMibFile = fullPathMibFile;

            text = File.ReadAllText(_fullPathMibFile);

        }

        public Utilg(byte[] PhysicalFile)
        {

            // Decodes with code page 28591, then removes double quotes and backslash-space pairs;
            // the path constructor keeps the file text as read.
            text = System.Text.Encoding.GetEncoding(28591).GetString(PhysicalFile);
            text = text.Replace("\"", "");
            text = text.Replace("\\ ", "");
        }

        public object GetResponse(string oid)
        {
            // Searching without the leading dot lets ".1.2" and "1.2" match the same text.
            if (oid.StartsWith("."))
                oid = oid.Substring(1, oid.Length - 1);

            int pos = text.IndexOf(oid);

            if (pos == -1)
                return "";

            // Skips the OID and two separator characters; e.g. the rest "4C 41,STRING,x" loses its
            // last two comma fields below, leaving "4C 41".
            pos += oid.Length + 2;

            int pos2 = text.IndexOf("\r\n", pos);

            var val = text.Substring(pos, pos2 - pos);

            pos2 = val.LastIndexOf(",");

            val = val.Substring(0, pos2);

            pos2 = val.LastIndexOf(",");

            val = val.Substring(0, pos2);

            // OIDs that are substrings of either literal come back as raw text, and all others
            // pass through the base class's HexToString.
            if (!(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.8.0".Contains(oid)) && !(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.10.0".Contains(oid)))
                return HexToString(val.Trim());
            else
                return val;
        }

        public object GetNextResponse(ref string oid)
        {
            if (oid.StartsWith("."))
                oid = oid.Substring(1, oid.Length - 1);

            using (TextReader reader = new StringReader(text))
            {
                bool find = false;
                // The first line only picks the field separator: a tab if it contains one,
                // otherwise a comma.
                char spliter = reader.ReadLine().Contains('\t') ? '\t' : ',';

                string currentLine;
                while ((currentLine = reader.ReadLine()) != null)
                {
                    if (currentLine.Contains(oid))
                    {
                        // The answer comes from the line after the match, or the line after that
                        // if the fourth field equals the dotted OID.
                        currentLine = reader.ReadLine();
                        find = true;
                        string[] attr = currentLine.Split(spliter);
                        oid = oid.Trim();
                        oid = oid.Insert(0, ".");

                        if (attr[3].Trim().Equals(oid))
                            currentLine = reader.ReadLine();

                        var separators = new char[] { ',' };

                        string[] line = currentLine.Split(separators);

                        // The second comma field becomes the caller's OID, and the trimmed third
                        // field is returned.
                        oid = line[1];

                        return line[2].Trim();
                    }
                }

                if (!find && oid.Length > 0 && oid[oid.Length - 1] == '0')
                {
                    oid = oid.Substring(0, oid.Length - 1) + "1";
                    return GetNextResponse(ref oid);
                }
            }
            return "";
        }
        /// <summary>
        /// Slices like GetResponse, then returns 0 if the OID is absent, -1 if the value is empty,
        /// and 0 if it is not an integer, because TryParse zeroes its output.
        /// </summary>
        public int GetResponseInt32(string oid)
        {
            string val = "";

            if (oid.StartsWith("."))
                oid = oid.Substring(1, oid.Length - 1);

            int pos = text.IndexOf(oid);

            if (pos == -1)
                return 0;

            pos += oid.Length + 2;

            int pos2 = text.IndexOf("\r\n", pos);

            var val2 = text.Substring(pos, pos2 - pos);

            pos2 = val2.LastIndexOf(",");

            var withoutLastField = val2.Substring(0, pos2);

            pos2 = withoutLastField.LastIndexOf(",");

            val = withoutLastField.Substring(0, pos2);

            int retVal = -1;

            if (val != "")
            {
                int.TryParse(val.ToString(), out retVal);
                return retVal;
            }
            else
                return retVal;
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
            System.Collections.Generic.Dictionary<string, string> bulkResponse = new System.Collections.Generic.Dictionary<string, string>();
            string oid = oids[0];

            string tempOID = "";
            // Walks maxRepetitions successive next-OIDs from the first OID; the key drops the
            // leading dot and duplicates or empty answers are skipped.
            for (int j = 0; j < maxRepetitions; j++)
            {

                // Because oid is passed by ref, each call continues from the OID the previous one
                // returned.
                object response = GetNextResponse(ref oid);


                if (oid.StartsWith("."))
                    tempOID = oid.Remove(0, 1);

                if (!(bulkResponse.ContainsKey(tempOID)) && !(string.IsNullOrEmpty(response.ToString())))
                {
                    bulkResponse.Add(tempOID, response.ToString());
                }
            }
            // Callers must cast the returned object to read the OID-to-value pairs.
            return bulkResponse;

        }

        public object GetResponseArray(string oid)
        {
            var response = GetResponse(oid).ToString();
            if (!string.IsNullOrEmpty(response))
                return response.Split(' ').Select(s => Convert.ToByte(s, 16)).ToArray();

            return null;
        }
    }
}
