/*
 * Collects page counters for one Brother device over SNMP and passes each one to
 * Statistic.AddCounter. Five counters come from fixed OIDs: the device total, copy, scan, fax and
 * print. Mono mirrors Total on all of them except the scanner. The method then walks an indexed
 * table in which column 2 holds a numeric code and column 3 holds a count. It first probes column
 * 2 upward from index 1 until a reply is blank, then revisits each populated index and maps its
 * code to a counter type. The constructor only stores the device that every SNMP call targets.
 */
using System;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    /// <summary>
    /// Model-specific subclass of BrotherStatistics that overrides only the counter list, so supply
    /// and capability handling come from the base class.
    /// </summary>
    public class MFC7840W : BrotherStatistics
    {
        public MFC7840W(PrinterDevice printerDevice)
        {
            // _printerDevice is not declared here. Every SNMP query and AddCounter call in
            // LoadCountersList uses it, so it must be set before that method runs.
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            // Receives each parsed code during the table walk; its value before TryParse does not
            // matter.
            int n = 0;
            // c is reused as a variable, but each counter is a new Counter instance, so
            // reassigning c does not alter a counter already passed to AddCounter.
            Counter c = new Counter(CounterType.PagesPerDevice);
            c.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.PagesCopyMono);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.2", _printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.Scanner);
            // The scanner total is the sum of three readings, and Mono is left unset here, unlike
            // the page counters around it.
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.1", _printerDevice);//ADF
            c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.2", _printerDevice);//Ship
            c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.3", _printerDevice);//Glass
            Statistic.AddCounter(_printerDevice, c);
                        
            c = new Counter(CounterType.PagesFaxMono);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.3", _printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.PagesPrintMono);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.1", _printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);

            // i ends as the first index whose column-2 reply is empty. For example, if rows 1 to 3
            // answer and row 4 is blank, the loop stops with i = 4, and the for loop below visits
            // 1, 2 and 3.
            int i = 0;

            do
            {
                i = i + 1;

            } while (!String.IsNullOrEmpty(SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.2." + i.ToString(), _printerDevice).ToString()));

            for (int c1 = 1; c1 < i; c1++)
            {
                // Rows whose code is not an integer are skipped. TryParse accepts surrounding
                // whitespace, so a reply of " 26" still parses.
                bool si = int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.2." + c1.ToString(), _printerDevice).ToString(), out n);

                if (si)
                {
                // Switching on n.ToString() compares the normalized number, so " 26" and "026"
                // both become "26" and match. Several codes share one counter type, and a code
                // that is not listed adds nothing.
                switch (n.ToString())
                {
                    case "999":
                            c = new Counter(CounterType.PagesPrintFax);
                        // Column 3 at the same index c supplies the count. Only Total is set on
                        // these table counters.
                        c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + c1.ToString(), _printerDevice);
                        Statistic.AddCounter(_printerDevice, c);
                        break;
                    case "26":
                    case "898":
                    case "893":
                    case "894":
                            c = new Counter(CounterType.PagesPrintReport);
                        c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + c1.ToString(), _printerDevice);
                        Statistic.AddCounter(_printerDevice, c);
                        break;
                    case "27":
                            c = new Counter(CounterType.PagesPrint);
                        c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + c1.ToString(), _printerDevice);
                        Statistic.AddCounter(_printerDevice, c);
                        break;
                    case "25":
                    case "910":
                            c = new Counter(CounterType.PagesCopyCollated);
                        c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + c1.ToString(), _printerDevice);
                        Statistic.AddCounter(_printerDevice, c);
                        break;
                    case "46":
                            c = new Counter(CounterType.PagesPrintSorted);
                        c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + c1.ToString(), _printerDevice);
                        Statistic.AddCounter(_printerDevice, c);
                        break;
                    case "45":
                    case "100":
                    case "899":
                            c = new Counter(CounterType.PagesPrintCollated);
                        c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + c1.ToString(), _printerDevice);
                        Statistic.AddCounter(_printerDevice, c);
                        break;
                    case "890":
                            c = new Counter(CounterType.PagesPrintDuplex);
                        c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + c1.ToString(), _printerDevice);
                        Statistic.AddCounter(_printerDevice, c);
                        break;
                    case "891":
                            c = new Counter(CounterType.PagesPrintDuplex1Side);
                        c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + c1.ToString(), _printerDevice);
                        Statistic.AddCounter(_printerDevice, c);
                        break;
                    case "892":
                    case "2":
                            c = new Counter(CounterType.PagesPrint1Side);
                        c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + c1.ToString(), _printerDevice);
                        Statistic.AddCounter(_printerDevice, c);
                        break;
                    case "909":
                    case "3":
                            c = new Counter(CounterType.PagesCopy1Side);
                            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + c1.ToString(), _printerDevice);
                        Statistic.AddCounter(_printerDevice, c);
                        break;
                    case "895":
                    case "1":
                            c = new Counter(CounterType.PagesCopyDuplex1Side);
                        c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + c1.ToString(), _printerDevice);
                        Statistic.AddCounter(_printerDevice, c);
                        break;
                    case "903":
                            c = new Counter(CounterType.PagesCopyDuplex);
                            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + c1.ToString(), _printerDevice);
                        Statistic.AddCounter(_printerDevice, c);
                        break;
                }
            }
            }
            
        }
    }
}
