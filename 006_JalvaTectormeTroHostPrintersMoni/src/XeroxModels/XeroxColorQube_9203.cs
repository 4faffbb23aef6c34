/*
 * Reads the page, copy, scan, fax and job counters of one Xerox device over SNMP and passes each
 * to Statistic.AddCounter. GetSubUnit first walks a device-description column and sorts its rows
 * by keywords, giving the row indexes of the copy, fax, internet fax and scan sub-units. The
 * background sub-unit is fixed at 1. Each counter OID is built from a shared prefix, a sub-unit
 * index and a ".20." counter number. Supplies come unchanged from the base class.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    /// <summary>
    /// https://support.xerox.com/support/colorqube-9201-9202-9203/downloads/colorqube-9201-9202-9203-snmp-management-information-base-mib-7.0.0/PBA20366.htm (from impresora, ir a la def del MIB y pump´p en el botón Download)
    /// http://www.office.xerox.com/latest/PRINS-82S-01E.pdf
    /// </summary>
    public class XeroxColorQube_9203 : XeroxStatistics
    {
        /// <summary>
        /// Stores the device that every SNMP read in this class is sent to.
        /// </summary>
        public XeroxColorQube_9203(PrinterDevice pd)
        {
            _printerDevice = pd;
        }
        public override void LoadCountersList()
        {
            string[] Ids = new string[5];/*Copy | FaxData | FaxInternet | Scan | Background*/
            string background = "1";
            // The five-element array is replaced by GetSubUnit's four-element result, in which
            // slot 0 is copy, 1 fax, 2 internet fax and 3 scan. A slot with no matching device
            // stays null.
            Ids = GetSubUnit();
            string copy = Ids[0];
            string faxdata = Ids[1];
            string faxinternet = Ids[2];
            string scan = Ids[3];


            // Total comes from the inherited OIDGeneral, while Mono and Color are read from
            // background counters 34 and 33, so Total is not computed from them.
            Counter c = new Counter(CounterType.Total);
            c.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + background + ".20.34", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + background + ".20.33", _printerDevice);/*Total Impresiones realizadas (Monocromáticas + Color)*/
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.Pages);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + background + ".20.7", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + background + ".20.29", _printerDevice);
            // Here Total is derived; for example, Mono 800 and Color 200 give 1000.
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.PRINTED_PAGES);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + copy + ".20.3", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + copy + ".20.25", _printerDevice);
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(_printerDevice, c);

            // Total sums copy sub-unit counters 5 and 27, but Mono and Color come from background
            // counters 9 and 31, so Total need not equal Mono plus Color.
            c = new Counter(CounterType.COPIED_PAGES);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + copy + ".20.5", _printerDevice);
            c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + copy + ".20.27", _printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + background + ".20.9", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + background + ".20.31", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.Scanned_Pages);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + copy + ".20.6", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + copy + ".20.28", _printerDevice);
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.SCAN_COLOR_MONO);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + background + ".20.44", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + background + ".20.43", _printerDevice);
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.SCAN_EMAIL);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + faxdata + ".20.14", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.SCAN_SMB);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + faxinternet + ".20.17", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            // Adds counter 13 of both fax sub-units, so one value covers fax and internet fax
            // together.
            c = new Counter(CounterType.SCAN_ASK_MAILBOX);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + faxdata + ".20.13", _printerDevice);
            c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + faxinternet + ".20.13", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            // The job total is the sum of scan sub-unit counters 11, 12, 21 and 23.
            c = new Counter(CounterType.JOBS);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + scan + ".20.11", _printerDevice);
            c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + scan + ".20.12", _printerDevice);
            c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + scan + ".20.21", _printerDevice);
            c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + scan + ".20.23", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            // Background counter 80 minus background counter 34, which is the same value stored as
            // the Total counter's Mono; for example, 5000 minus 1200 gives 3800.
            c = new Counter(CounterType.COLOR_PRINTED_PAGES);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + background + ".20.80", _printerDevice);
            c.Total -= SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + background + ".20.34", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);
            c = new Counter(CounterType.COLOR_COPIED_PAGES);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + background + ".20.81", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);
            c = new Counter(CounterType.COLOR_FAX_SENT);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + background + ".20.82", _printerDevice);/*Reprográfico en Color (escaneado, impresión de copias de entrada, etc.) y monocromo*/
            Statistic.AddCounter(_printerDevice, c);
        }
        /// <summary>
        /// Walks the column under 1.3.6.1.2.1.25.3.2.1.3 with get-next requests and collects each
        /// row index with its string value. It then files each index into one of four slots, using
        /// the first case-insensitive test that matches: "copy" goes to 0, "scann" to 3, "fax"
        /// without "internet" to 1, and "fax" with "internet" to 2. When several rows match one
        /// slot, the row enumerated last wins.
        /// </summary>
        private string[] GetSubUnit() {
            string lexOID = "1.3.6.1.2.1.25.3.2.1.3.0";
            string tempSummary = string.Empty;
            string[] Ids = new string[4];
            int i = 0;


            Dictionary<int, string> devices = new Dictionary<int, string>();
            while (true)
            {
                try
                {
                    // GetNextResponse replaces lexOID by reference with the next OID, and the
                    // index is its last part; for example, "1.3.6.1.2.1.25.3.2.1.3.768" gives 768.
                    // The walk stops once the OID leaves the column, or when the call or the parse
                    // throws.
                    SnmpHelper.GetNextResponse(ref lexOID, _printerDevice);
                    if (lexOID.IndexOf("1.3.6.1.2.1.25.3.2.1.3") == -1) break;
                    i = Convert.ToInt32(lexOID.Replace("1.3.6.1.2.1.25.3.2.1.3.", ""));
                }
                catch { break; }
                try
                {
                    // Row index 0 is not read, so tempSummary keeps the previous row's text for
                    // it.
                    if (i != 0) tempSummary = SnmpHelper.GetResponse(".1.3.6.1.2.1.25.3.2.1.3." + i.ToString(), _printerDevice).ToString();
                }
                catch { lexOID = null; }
                // A failed read has set lexOID to null, so that row is left out of devices.
                if (lexOID != null) devices.Add(i, tempSummary);
            }
            foreach (KeyValuePair<int, string> pair in devices)
            {
                // The tests run in this order, so a description holding both "copy" and "fax" is
                // filed as copy.
                if (pair.Value.ToLower().IndexOf("copy") > -1)
                    Ids[0] = pair.Key.ToString();
                else if (pair.Value.ToLower().IndexOf("scann") > -1)
                    Ids[3] = pair.Key.ToString();
                else if (pair.Value.ToLower().IndexOf("fax") > -1 && pair.Value.ToLower().IndexOf("internet") == -1)
                    Ids[1] = pair.Key.ToString();
                else if (pair.Value.ToLower().IndexOf("fax") > -1 && pair.Value.ToLower().IndexOf("internet") > -1)
                    Ids[2] = pair.Key.ToString();
            }
            return Ids;
        }
        /// <summary>
        /// Supplies use the base XeroxStatistics logic unchanged.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }
    }
}
