/*
 * Reads page counters for the Lexmark X463de from its device statistics page, which is requested
 * with a language cookie and parsed through lowercase Portuguese labels. LoadCountersList writes
 * the URL and the raw HTML to the trace, then stores the parser's list in CountersList. It has no
 * catch, so request errors reach the caller. The parser requires the sides-count total, and if it
 * cannot read it, it falls back to the base counters. The print, fax and copy sections are each
 * optional. The mono and colour blocks go to LexmarkWebParser.CountersWebParser, and the
 * scanner-usage counters are read last.
 */
using JalvaTec.Core.Net.Protocols.SNMP;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.tormeTro.Host.Business;
using System;
using System.Collections.Generic;
using System.Net;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    class LexmarkX463DE : LexmarkStatistics
    {
        private string _urlDeviceStatistics;
        private TraceHelper _trace;

        public LexmarkX463DE(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;

            // This URL uses AddressName, while the trace helper below is also keyed on AddressName
            // under the "Monitoration" category.
            _urlDeviceStatistics =
                "http://" + printerDevice.AddressName +
                "/cgi-bin/dynamic/printer/config/reports/devicestatistics.html";
            _trace = new TraceHelper("Monitoration", printerDevice.AddressName);
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }

        public override void LoadCountersList()
        {
            _trace.Write("Html path " + _urlDeviceStatistics.ToString());

            // The request carries only a lexlang cookie and no credentials.
            HttpInspector incpector = new HttpInspector(_urlDeviceStatistics, new Cookie("lexlang", "16"));

            string html = incpector.RequestHTML();
            // The full page HTML is traced on every load.
            _trace.Write("Html Device Settings " + html.ToString());

            _printerDevice.CountersList = GetCountersListHtmlParserInPortuguese(html);
        }

        private List<Counter> GetCountersListHtmlParserInPortuguese(string html)
        {
            List<Counter> listCounter = new List<Counter>();

            Int32 indexBegin = 0;
            Int32 indexEnd = 0;
            String segment = String.Empty;

            try
            {

                // The positions are found in a lowercased copy but cut from the original HTML. The
                // segment is then lowercased, so every later search uses lowercase literals.
                indexBegin = html.ToLower().IndexOf("contagem lados de");
                indexEnd = html.ToLower().IndexOf("</table>", indexBegin);

                segment = html.Substring(indexBegin, indexEnd - indexBegin).ToLower();

                string tagToken = "lados selecionados";
                // The start skips the label and its whole cell markup, so the value is read from
                // the next cell up to "</p></td>".
                indexBegin = segment.IndexOf(tagToken) + "lados selecionados</p></td><td><p>".Length;
                indexEnd = segment.IndexOf("</p></td>", indexBegin);


                String counterInString4 = segment.Substring(indexBegin, indexEnd - indexBegin).Replace(" ", "");

                Counter counter = new Counter(CounterType.FeedCount);
                counter.Total = Convert.ToInt32(counterInString4);

                listCounter.Add(counter);
            }
            catch
            {
                // If the required total is missing, the base method loads the counters and the
                // device's list is returned instead of the local one.
                base.LoadCountersList();
                return _printerDevice.CountersList;
            }

            try
            {
                indexBegin = segment.IndexOf("<b>imprimir</b>");
                // The window ends 60 characters past the "total" label, so that it also covers the
                // total's value cell.
                indexEnd = segment.IndexOf("total</p></td><td><p>", indexBegin) + 60;

                String messageCountersToHostDevice = segment.Substring(indexBegin, indexEnd - indexBegin);

                indexBegin = messageCountersToHostDevice.IndexOf("monocrom") + "Monocrom?tica</p></td><td><p>".Length;
                indexEnd = messageCountersToHostDevice.IndexOf("</p></td>", indexBegin);
                // Spaces and stray '>' characters are stripped before conversion.
                String tempCounterInProcessMono = messageCountersToHostDevice.Substring(indexBegin, indexEnd - indexBegin)
                                                                             .Replace(" ", "").Replace(">", "");

                indexBegin = messageCountersToHostDevice.IndexOf("total</p></td>") + "Total</p></td><td><p>".Length;
                indexEnd = messageCountersToHostDevice.IndexOf("</p></td>", indexBegin);
                String counterInChargeTotalInString = messageCountersToHostDevice.Substring(indexBegin, indexEnd - indexBegin)
                                                                                  .Replace(" ", "");
                Counter counter = new Counter(CounterType.PrintPage);
                counter.Total = Convert.ToInt32(counterInChargeTotalInString);
                counter.Mono = Convert.ToInt32(tempCounterInProcessMono);
                // Colour is derived, not read. For example, Total 1500 and Mono 1200 give Color
                // 300. The counter is added only when Total is positive.
                counter.Color = counter.Total - counter.Mono;

                if (counter.Total > 0)
                {
                    listCounter.Add(counter);
                }

            }
            catch
            { }

            try
            {
                indexBegin = segment.IndexOf("<b>fax</b></p></td>");
                // The fax block ends where the copy heading begins, so its "total" is not confused
                // with the copy total.
                indexEnd = segment.IndexOf("pia</b></p>", indexBegin);

                var msgFax = segment.Substring(indexBegin, indexEnd - indexBegin);

                indexBegin = msgFax.IndexOf("total</p></td><td><p>") + "total</p></td><td><p>".Length;
                indexEnd = msgFax.IndexOf("</p></td>", indexBegin);
                String counterInChargeTotalInString = msgFax.Substring(indexBegin, indexEnd - indexBegin)
                                                            .Replace(" ", "");
                Counter counter = new Counter(CounterType.FaxImpressions);
                counter.Total = Convert.ToInt32(counterInChargeTotalInString);
                counter.Mono = counter.Total;

                listCounter.Add(counter);
            }
            catch
            { }

            try
            {
                indexBegin = segment.IndexOf("pia</b></p></td>");
                // This uses the same 60-character extension past "total" as the print block, so
                // that the copy total's value is included.
                indexEnd = segment.IndexOf("total</p></td>", indexBegin) + 60;

                String msgCounts = segment.Substring(indexBegin, indexEnd - indexBegin);

                indexBegin = msgCounts.IndexOf("total</p></td><td><p>") + "total</p></td><td><p>".Length;
                indexEnd = msgCounts.IndexOf("</p></td>", indexBegin);
                String counterInChargeTotalInString = msgCounts.Substring(indexBegin, indexEnd - indexBegin)
                                                               .Replace(" ", "");
                Counter counter = new Counter(CounterType.PhotocopierImpressions);
                counter.Total = Convert.ToInt32(counterInChargeTotalInString);
                counter.Mono = counter.Total;

                listCounter.Add(counter);
            }
            catch
            { }

            String msgBw = String.Empty;
            String msgColor = String.Empty;

            try
            {
                // The mono block is required for the rest of the method. If it is missing, the
                // list is returned without the web-parser and scanner counters. A missing colour
                // block only leaves msgColor empty.
                indexBegin = segment.IndexOf("ticos impressos</b></p></td><td><p>");
                indexEnd = segment.ToLower().IndexOf("total</p></td>", indexBegin);
                msgBw = segment.Substring(indexBegin, indexEnd - indexBegin);

                try
                {
                    indexBegin = segment.IndexOf("lados coloridos impressos</b></p></td><td><p>");
                    indexEnd = segment.ToLower().IndexOf("total</p></td>", indexBegin);
                    msgColor = segment.Substring(indexBegin, indexEnd - indexBegin);
                }
                catch { msgColor = ""; }
            }
            catch
            {
                return listCounter;
            }

            // The counters built from the mono and colour text are appended after the ones already
            // parsed.
            var Counters = new LexmarkWebParser.CountersWebParser().ParseCounters(msgBw, msgColor);

            listCounter.AddRange(Counters);

            // The scanner-usage counters are read from the whole page, not the segment. Three
            // labels all map to Fac_Usb.
            var memberOfString = "uso de digitaliza";
            getCounterInHtmlWhere(html, memberOfString, "pia", CounterType.Fac_Copied, false, false, listCounter);
            getCounterInHtmlWhere(html, memberOfString, "fax", CounterType.Fac_Fax, false, false, listCounter);
            getCounterInHtmlWhere(html, memberOfString, "rede", CounterType.Fac_Usb, false, false, listCounter);
            getCounterInHtmlWhere(html, memberOfString, "usb direta", CounterType.Fac_Usb, false, false, listCounter);
            getCounterInHtmlWhere(html, memberOfString, "local", CounterType.Fac_Usb, false, false, listCounter);

            return listCounter;
        }

        /// <summary>
        /// Finds the language select, takes its selected option, and maps the option text to a
        /// Language value. A missing select or option makes Substring throw. Any other text returns
        /// Unknown. The "&gt; 0" test works because the matched text always begins with the option
        /// tag.
        /// </summary>
        private LexmarkStatistics.Language GetLanguageHtmlParser(string html)
        {
            var index = html.IndexOf("<select name=\"0.printer.1.14\">");

            int indexIn = index;

            var indexEnd = html.IndexOf("</select>", indexIn);

            var Selection = html.Substring(indexIn, indexEnd - indexIn);

            indexIn = Selection.IndexOf("<option selected value=");

            indexEnd = Selection.IndexOf("</option>", indexIn);

            var selectedValue = Selection.Substring(indexIn, indexEnd - indexIn);

            if (selectedValue.ToLower().IndexOf("english") > 0)
                return LexmarkStatistics.Language.EN_EN;
            else if (selectedValue.ToLower().IndexOf("español") > 0)
                return LexmarkStatistics.Language.ES_ES;
            else if (selectedValue.ToLower().IndexOf("português") > 0)
                return LexmarkStatistics.Language.PT_BR;

            return LexmarkStatistics.Language.Unknown;
        }
    }
}
