/*
 * Builds a list of HpPaper entries by walking an SNMP subtree with GetNextResponse. It keeps the
 * rows whose component at index 16 is 1 or 3 and then appends five entries read from fixed OIDs
 * and labeled Scan. The walk stops when a reply is null or when the returned OID no longer
 * contains the subtree prefix.
 */
using JalvaTec.tormeTro.Host.Business;
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HpPapersList
    {
        public List<HpPaper> GetPaperList(PrinterDevice pd)
        {
            List<HpPaper> lt = new List<HpPaper>();
            string sOID = ".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.1.1";
            // sOID is passed by reference and the loop condition reads it after each call, so the
            // loop ends only once a call leaves it outside the prefix.
            object result = SnmpHelper.GetNextResponse(ref sOID, pd);

            while (sOID.Contains("1.3.6.1.4.1.11.2.3.9.4.2.1.1.16"))
            {
                if (result == null) break;

                // Splitting an OID that starts with a dot gives an empty element 0. So
                // ".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.1.1" has 20 parts, and index 16 is the
                // part right after 16. Rows with 19 or fewer parts are skipped.
                string[] spts = sOID.Split('.');
                if (spts.Length > 19)
                    if ((spts[16] == "1") || (spts[16] == "3"))
                    {
                        lt.Add(GetPaper(sOID, result));
                    }
                result = SnmpHelper.GetNextResponse(ref sOID, pd);
            }


            HpPaper hp = new HpPaper();
            hp.OID = "1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.2.1.1";
            // These fixed reads have no null check, so a null reply throws from ToString.
            hp.Value = SnmpHelper.GetResponse(hp.OID, pd).ToString();
            hp.MediaType = "Simplex";
            hp.PaperType = "Scan";
            hp.Color = "Scan";
            lt.Add(hp);

            hp = new HpPaper();
            hp.OID = "1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.2.1.3";
            hp.Value = SnmpHelper.GetResponse(hp.OID, pd).ToString();
            hp.MediaType = "Duplex";
            hp.PaperType = "Scan";
            hp.Color = "Scan";
            lt.Add(hp);

            hp = new HpPaper();
            hp.OID = "1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.2.2";
            hp.Value = SnmpHelper.GetResponse(hp.OID, pd).ToString();
            hp.MediaType = "ALL";
            hp.PaperType = "Scan";
            hp.Color = "Scan";
            lt.Add(hp);




            hp = new HpPaper();
            hp.OID = "1.3.6.1.4.1.11.2.3.9.4.2.1.2.2.1.89";
            hp.Value = SnmpHelper.GetResponse(hp.OID, pd).ToString();
            hp.MediaType = "To-Folder";
            hp.PaperType = "Scan";
            hp.Color = "Scan";
            lt.Add(hp);

            hp = new HpPaper();
            hp.OID = "1.3.6.1.4.1.11.2.3.9.4.2.1.2.2.1.62";
            hp.Value = SnmpHelper.GetResponse(hp.OID, pd).ToString();
            hp.MediaType = "fax/send";
            hp.PaperType = "Scan";
            hp.Color = "Scan";
            lt.Add(hp);

            return lt;
        }
        private HpPaper GetPaper(string currentOID, object result)
        {
            HpPaper p = new HpPaper();
            p.OID = currentOID;
            p.Value = result.ToString();
            string[] name = currentOID.Split('.');
            // Index 16 gives Mono for 1 and Color for anything else. Index 18 gives Simplex,
            // Duplex or Dimplex, and index 19 is cast to papers and turned into its name.
            p.Color = GetColor(name[16]);
            p.MediaType = GetMediaType(name[18]);
            p.PaperType = GetPaperType(name[19]);
            return p;
        }
        private string GetPaperType(string v)
        {
            return ((papers)Convert.ToInt32(v)).ToString();

        }

        private string GetMediaType(string v)
        {
            if (v == "1") { return "Simplex"; }
            if (v == "3") { return "Duplex"; }
            return "Dimplex";

        }

        private string GetColor(string v)
        {
            if (v == "1") return "Mono";
            return "Color";
        }
    }

    public class HpPaper
    {
        public string OID;
        public string Value;
        public string PaperType;
        public string Color;
        public string MediaType;
    }
}
