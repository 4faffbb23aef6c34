/*
 * Collects page counters for one device, first from the device's counter web page and, only if
 * that yields none, from SNMP. WebCounters registers the SNMP general counter and downloads the
 * page. It takes up to twelve integers following the 'page counter' and 'print' text and maps them
 * in triples onto four counter types, keeping each counter that AddCounter accepts.
 * LoadSuppliesList lets the base class build the supply list, then overwrites the remaining level
 * of four named colorants from SNMP.
 */
using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    public class CounterType22 : RicohStatistics
    {
        public CounterType22(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        /// <summary>
        /// Reads three consecutive slots as total, colour and mono, so offset 3 uses array[3],
        /// array[4] and array[5]. The offset must leave room for three slots. The counter joins ret
        /// only when AddCounter returns true.
        /// </summary>
        private void InteractCounter(int[] array, int offset, CounterType type, List<Counter> ret)
        {
            Counter COUNT;
            COUNT = new Counter(type);
            COUNT.Total = array[offset];
            COUNT.Color = array[offset + 1];
            COUNT.Mono = array[offset + 2];
            if (Statistic.AddCounter(_printerDevice, COUNT))
                ret.Add(COUNT);
        }

        /// <summary>
        /// When GetValueAtRigthOf succeeds for local with a 'coverage' walk, the parser's
        /// ValueBuffer becomes the counter total. The counter joins ret only if AddCounter accepts
        /// it.
        /// </summary>
        private void InteractCoverage(HtmlHelper parser, string local, List<Counter> ret, CounterType type)
        {
            if (parser.GetValueAtRigthOf(local, new Walk(new string[] { "coverage" })))
            {
                Counter COUNT;
                COUNT = new Counter(type);
                COUNT.Total = parser.ValueBuffer;
                if (Statistic.AddCounter(_printerDevice, COUNT))
                    ret.Add(COUNT);
            }
        }

        /// <summary>
        /// Yields, lazily, each piece of the page that parses as an integer after the text
        /// following a '&gt;' is taken. Both strings are lower-cased first, so matching ignores
        /// case. The content is cut to begin at the first 'page counter' when present, then at
        /// type. If type is absent nothing is yielded. For
        /// 'print&lt;td&gt;12&lt;/td&gt;&lt;td&gt;x&lt;/td&gt;' the pieces are 'print', 'td&gt;12',
        /// '/td&gt;', 'td&gt;x' and '/td&gt;', and only 12 is yielded.
        /// </summary>
        private IEnumerable<int> EnumerateCounters(string content, string type)
        {
            content = content.ToLower();
            type = type.ToLower().Trim();

            string anchor = "page counter";

            if (content.Contains(anchor))
            {
                content = content.Substring(content.IndexOf(anchor));
            }
            if (content.Contains(type))
            {
                content = content.Substring(content.IndexOf(type));
                string[] texts = content.Split('<');

                foreach (var text in texts)
                {
                    string value = text;
                    if (value.Contains(">"))
                    {
                        value = text.Substring(text.IndexOf('>') + 1);
                    }
                    int dig = 0;

                    if (Int32.TryParse(value, out dig))
                    {
                        yield return dig;
                    }
                }
            }
        }

        private List<Counter> WebCounters()
        {
            Counter COUNT;
            List<Counter> ret = new List<Counter>();

            COUNT = new Counter(CounterType.General);
            COUNT.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, COUNT);

            HtmlHelper parser = new HtmlHelper();

            // If the download fails, all web parsing is skipped and an empty list is returned,
            // which sends LoadCountersList to its SNMP path. The general counter is registered
            // either way.
            if (parser.Download("http://" + _printerDevice.IpAddressResolved + "/counter.asp?Lang=en-us", false))
            {
                // Slots the page does not fill stay 0, and the loop stops at twelve values so
                // writes stay inside the array.
                int[] vals = new int[12];
                int index = 0;

                foreach (var val in EnumerateCounters(parser.Content, "print"))
                {
                    vals[index] = val;
                    index++;
                    if (index >= 12) break;
                }

                // Page order fixes the mapping: values 0-2 go to print pages, 3-5 to large-paper
                // duplex, 6-8 to scan pages and 9-11 to copies.
                InteractCounter(vals, 00, CounterType.NUM_PRINT_PAGES, ret);
                InteractCounter(vals, 03, CounterType.NUM_A3A4_LARGE_PAPER_DUPLEX, ret);
                InteractCounter(vals, 06, CounterType.NUM_SCAN_PAGES, ret);
                InteractCounter(vals, 09, CounterType.TOTAL_COPIES, ret);

                parser.Content = parser.Content.Replace("<5%", "[cover1]");
                parser.Content = parser.Content.Replace("5-20%", "[cover2]");
                parser.Content = parser.Content.Replace(">20%", "[cover3]");

                parser.ClearAll();

                // COUNT still refers to the general counter here. The black printer value becomes
                // its mono split after it was passed to AddCounter, and colour becomes the general
                // total minus that value.
                if (parser.GetValueAtRigthOf("black", new Walk(new string[] { "printer" })))
                {
                    COUNT.Mono = parser.ValueBuffer;
                    COUNT.Color = COUNT.Total - COUNT.Mono;
                }

                if (parser.GetValueAtRigthOf("total", new Walk(new string[] { "duplex" })))
                {
                    COUNT = new Counter(CounterType.NUM_DUP_A3A4_LARGE_PAPER);
                    COUNT.Total = parser.ValueBuffer;
                    if (Statistic.AddCounter(_printerDevice, COUNT))
                        ret.Add(COUNT);
                }
            }

            return ret;
        }

        /// <summary>
        /// WebCounters runs first and registers the general counter. The SNMP reads below run only
        /// when the web path produced no accepted counters.
        /// </summary>
        public override void LoadCountersList()
        {
            List<Counter> lst = null;

            lst = WebCounters();

            if (lst != null && lst.Count > 0)
            {
                // The page counters are already in CountersList, after the general counter.
                return;
            }

            Counter COUNT;

            COUNT = new Counter(CounterType.General);
            COUNT.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);

            COUNT = new Counter(CounterType.NUM_PRINT_PAGES);
            COUNT.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.2.0", _printerDevice);

            COUNT.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.2", _printerDevice);
            // Colour is the print total minus mono, for example 900 minus 600 gives 300.
            COUNT.Color = COUNT.Total - COUNT.Mono;
            Statistic.AddCounter(_printerDevice, COUNT);

            COUNT = new Counter(CounterType.NUM_SCAN_PAGES);
            COUNT.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.4.0", _printerDevice);

            COUNT.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.4", _printerDevice);
            COUNT.Color = COUNT.Total - COUNT.Mono;
            Statistic.AddCounter(_printerDevice, COUNT);

            COUNT = new Counter(CounterType.TOTAL_COPIES);
            COUNT.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.3.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, COUNT);
        }

        /// <summary>
        /// After the base class fills SuppliesList, any supply whose ColorantValue exactly matches
        /// 'Cyan', 'Magenta', 'Yellow' or 'Black' (case-sensitive) gets StatusRemain overwritten
        /// from its own SNMP read. Other supplies keep the base value.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply SUPPLY in _printerDevice.SuppliesList)
            {
                if (SUPPLY.ColorantValue == "Cyan")
                {
                    SUPPLY.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.24.1.1.5.1", _printerDevice);
                }
                if (SUPPLY.ColorantValue == "Magenta")
                {
                    SUPPLY.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.24.1.1.5.2", _printerDevice);
                }
                if (SUPPLY.ColorantValue == "Yellow")
                {
                    SUPPLY.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.24.1.1.5.3", _printerDevice);
                }
                if (SUPPLY.ColorantValue == "Black")
                {
                    SUPPLY.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.24.1.1.5.4", _printerDevice);
                }
            }
        }
    }
}
