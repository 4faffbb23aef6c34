/*
 * Collects counters for one Toshiba model mostly by scraping its web status page rather than using
 * SNMP. Only the grand total is read over SNMP, and supplies are left to the base class.
 * LoadCountersList fetches the page once, pulls comma-separated table data out of embedded script
 * text, and maps fixed positions in that data to print and scan counters.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.ToshibaModels
{
    public class ToshibaeStudio165 : ToshibaStatistics
    {
        string _urlCounterStatistics;

        public ToshibaeStudio165(PrinterDevice pd)
        {
            // The URL is built once at construction from IpAddressResolved on port 8080, so a
            // later change to that address is not picked up by this instance.
            _urlCounterStatistics = "http://" + pd.IpAddressResolved + ":8080/TopAccess/Counter/TotalCount/List.htm";  
            _printerDevice = pd;
        }

        public override void LoadCountersList()
        {
            HttpInspector httpInspector = new HttpInspector(_urlCounterStatistics);

            string rawData = httpInspector.RequestHTML();

             // The parse depends on exact page text. If 'BODY' or '</BODY>' is missing, IndexOf
             // returns -1 and the following IndexOf or Substring throws, and nothing in this
             // method catches it.
             Int32 bodyIndexStart = rawData.IndexOf("BODY");
             Int32 bodyIndexEnd = rawData.IndexOf("</BODY>", bodyIndexStart);
             string printBodyData = rawData.Substring(bodyIndexStart, bodyIndexEnd - bodyIndexStart);

             // Parsing starts just after the 'szTableData = new String' marker and runs to the
             // next semicolon.
             Int32 actCountersIndexStart = printBodyData.IndexOf("szTableData = new String") + "szTableData = new String".Length;
             Int32 actCountersIndexEnd = printBodyData.IndexOf(";", actCountersIndexStart);
             
             // Quotes, parentheses and braces are stripped, every '-' becomes '0', and the rest is
             // split on commas. For example, {"12","-","3"} becomes the fields 12, 0 and 3.
             string [] counters = printBodyData.Substring(actCountersIndexStart, actCountersIndexEnd - actCountersIndexStart).Replace("\"", "").Replace("(", "").Replace(")", "").Replace("{", "").Replace("}", "").Replace("-", "0").Split(',');

             Counter printCounter = new Counter();
             printCounter.Type = CounterType.OnlyMono;
             // Fields are read by fixed position: Mono from field 13 and Color as fields 1 plus 7.
             // The next two counters use field 15 with 3 and 9, then field 14 with 2 and 8.
             printCounter.Mono = Convert.ToInt32(counters[13]);
             printCounter.Color = Convert.ToInt32(counters[1]) + Convert.ToInt32(counters[7]);
             printCounter.Total = printCounter.Mono + printCounter.Color;
            Statistic.AddCounter(_printerDevice, printCounter);

             printCounter = new Counter();
             printCounter.Type = CounterType.OnlyColor;
             printCounter.Mono = Convert.ToInt32(counters[15]);
             printCounter.Color = Convert.ToInt32(counters[3]) + Convert.ToInt32(counters[9]);
             printCounter.Total = printCounter.Color + printCounter.Mono;
            Statistic.AddCounter(_printerDevice, printCounter);

             printCounter = new Counter();
             printCounter.Type = CounterType.OnlyDuplex;
             printCounter.Mono = Convert.ToInt32(counters[14]);
             printCounter.Color = Convert.ToInt32(counters[2]) + Convert.ToInt32(counters[8]);
             printCounter.Total = printCounter.Color + printCounter.Mono;
            Statistic.AddCounter(_printerDevice, printCounter);

            // The scan table is located separately by searching the whole page for 'Scan Counter',
            // and the same marker search and cleanup are then applied within that slice.
            actCountersIndexStart = rawData.IndexOf("Scan Counter");
            actCountersIndexEnd = rawData.IndexOf("</BODY>", actCountersIndexStart);

            string scanData = rawData.Substring(actCountersIndexStart, actCountersIndexEnd - actCountersIndexStart );

            actCountersIndexStart = scanData.IndexOf("szTableData = new String") + "szTableData = new String".Length;
            actCountersIndexEnd = scanData.IndexOf(";", actCountersIndexStart);

            counters = scanData.Substring(actCountersIndexStart, actCountersIndexEnd - actCountersIndexStart).Replace("\"", "").Replace("(", "").Replace(")", "").Replace("{", "").Replace("}", "").Replace("-", "0").Split(',');

            printCounter = new Counter();
            printCounter.Type = CounterType.Scan;
            // Scan Mono is field 14, and Color is fields 4 plus 9 of the scan table.
            printCounter.Mono = Convert.ToInt32(counters[14]);
            printCounter.Color = Convert.ToInt32(counters[4]) + Convert.ToInt32(counters[9]);
            printCounter.Total = printCounter.Mono + printCounter.Color;

            Statistic.AddCounter(_printerDevice, printCounter);

            printCounter = new Counter();
            printCounter.Type = CounterType.Total;
            // Only the grand total comes from SNMP, through the inherited OIDGeneral.
            printCounter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);

            Statistic.AddCounter(_printerDevice, printCounter);
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }
    }
}
