/*
 * Answers SNMP-style queries from a text dump of device responses, loaded once by either
 * constructor and held whole in _xmlMib. Lookups find an OID by plain substring search.
 * GetResponse and GetResponseInt32 read the tab-separated field just before the OID.
 * GetNextResponse scans line by line and returns the value of the row after an exact match.
 * GetBulkResponse and GetResponseArray are built on those two, and values go through the inherited
 * HexToString unless the OID is excluded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Test.MibProvider.FilesFormat
{
    class Probe : Snmp, ISnmpHelper
    {
        private string _fullPathMibFile;
        private string _xmlMib;

        #region Constructors

        public Probe(string fullPathMibFile)
        {
            _fullPathMibFile = fullPathMibFile;
            _xmlMib = System.IO.File.ReadAllText(_fullPathMibFile);
        }

        public Probe(byte[] PhysicalFile)
        {
            // Decodes with code page 28591, then removes every double quote and every backslash
            // followed by a space, so fields come out bare.
            _xmlMib = Encoding.GetEncoding(28591).GetString(PhysicalFile);

            _xmlMib = _xmlMib.Replace("\"", "");
            _xmlMib = _xmlMib.Replace("\\ ", "");

        }

        #endregion

        public object GetResponse(string oid)
        {
            // Drops one leading dot so ".1.3.6" and "1.3.6" find the same text.
            oid = oid.StartsWith(".") ? oid.Substring(1, oid.Length - 1) : oid;

            int index = _xmlMib.IndexOf(oid);

            if (index == -1)
                return "";

            int indexOfNextSeparator = index;

            string pedacoAntes = _xmlMib.Substring(0, indexOfNextSeparator);

            // The value is the field between the two tabs before the match. In "\tname\t41
            // 42\t1.3.6" the result is "41 42". With no tab before the match, Substring throws
            // ArgumentOutOfRangeException.
            indexOfNextSeparator = pedacoAntes.LastIndexOf("\t");

            pedacoAntes = pedacoAntes.Substring(0, indexOfNextSeparator);

            int nextIndex = pedacoAntes.LastIndexOf("\t") + 1;

            string resp = pedacoAntes.Substring(nextIndex, indexOfNextSeparator - nextIndex);

            // The Contains is reversed: conversion is skipped when the OID is a substring of
            // either literal, not the other way round.
            if (!(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.8.0").Contains(oid) &&
                    !(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.10.0").Contains(oid))
            {
                resp = HexToString(resp.Trim());
            }

            return resp;

        }

        public object GetNextResponse(ref string oid)
        {
            string linhaAtual;

            using (TextReader reader = new StringReader(_xmlMib))
            {
                // The first line is a header, read only to choose the separator: tab if it holds
                // one, otherwise comma.
                char valorSeparador = reader.ReadLine().Contains('\t') == true ? '\t' : ',';
                //obtendo a primeira linha.

                while ((linhaAtual = reader.ReadLine()) != null)
                {
                    if (linhaAtual.Contains(oid))
                    {

                        string[] partes = linhaAtual.Split(valorSeparador);
                        oid = oid.Trim();

                        // An exact match on field 3 means the answer is on the following line; a
                        // partial match keeps the current line. At the end of the text ReadLine
                        // gives null, and the next step throws.
                        if (partes[3].Trim().Equals(oid))
                            linhaAtual = reader.ReadLine();

                        int parToEndLine = linhaAtual.LastIndexOf(valorSeparador);
                        int StartResult = linhaAtual.LastIndexOf(valorSeparador, parToEndLine - 1) + 1;

                        // Hands back the text from one character past the start of the
                        // next-to-last field; tab files overwrite it with field 3 below.
                        oid = linhaAtual.Substring(StartResult + 1);

                        partes = linhaAtual.Split(valorSeparador);

                        if (valorSeparador == ',')
                        {
                            // Drops the first two characters of field 2, so "0x41" becomes "41".
                            return (partes[2].Substring(2, partes[2].Length - 2));
                        }
                        else
                        {
                            oid = partes[3];
                            if (!(oid.Contains("1.3.6.1.4.1.367.3.2.1.2.19.5.1.2")) && !(oid.Contains(".1.3.6.1.4.1.1602.1.11.1.4.1.4")))
                                partes[2] = HexToString(partes[2].Trim());
                            return partes[2];
                        }
                    }
                }
            }

            return "";
        }

        public int GetResponseInt32(string oid)
        {
            string resp = "";

            oid = oid.StartsWith(".") ? oid.Substring(1, oid.Length - 1) : oid;

            int index = _xmlMib.IndexOf(oid);

            if (index == -1)
                return 0;

            int indexOfNextSeparator = index;

            string pedacoAntes = _xmlMib.Substring(0, indexOfNextSeparator);

            indexOfNextSeparator = pedacoAntes.LastIndexOf("\t");

            pedacoAntes = pedacoAntes.Substring(0, indexOfNextSeparator);

            int nextIndex = pedacoAntes.LastIndexOf("\t") + 1;

            resp = pedacoAntes.Substring(nextIndex, indexOfNextSeparator - nextIndex);

            // Not found gives 0 and an empty field gives -1. Text that fails TryParse also gives
            // 0, because TryParse resets result.
            int result = -1;
            if (resp != "")
            {
                Int32.TryParse(resp.ToString(), out result);
                return result;
            }
            else
            {
                return result;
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
            // Walks maxRepetitions successive next-OIDs from oids[0]. Keys drop the leading dot, and
            // realOid only updates when the returned OID has one. Empty values and repeated keys
            // are skipped.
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
            // GetResponse has already run most values through HexToString, so this parses only
            // when the text is still space-separated hex. A non-hex token makes Convert.ToByte
            // throw.
            string hexa = GetResponse(oid).ToString();
            // Divide a string em Array de strings byte
            return !string.IsNullOrEmpty(hexa) ? (from s in hexa.Split(' ') select Convert.ToByte(s, 16)).ToArray() : null;
        }
    }
}
