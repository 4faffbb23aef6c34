/*
 * Fetches the X850e device statistics page and parses its lowercased, Portuguese-labelled HTML
 * into Counter objects assigned to the PrinterDevice. As in the X850 parser, the duplex count acts
 * as a gate: if it cannot be read, the inherited LexmarkStatistics loader takes over. After the
 * job totals, the parser cuts out a printed-sides block and a coloured-sides block and passes both
 * strings to CountersWebParser, whose counters are appended before the inherited scan counters. If
 * the printed-sides block cannot be cut out, parsing ends early with only the counters read up to
 * that point.
 */
using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.DeviceStatistics;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels.LexmarkWebParser;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    class LexmarkX850e : LexmarkStatistics
    {
        #region Private Fields

        /// <summary>
        /// Points to a different page path from the X850 model and is built once for each instance.
        /// </summary>
        private string _urlDeviceStatistics;
        /// <summary>
        /// Tracer keyed by the device address; it receives the full fetched HTML on every counter
        /// load.
        /// </summary>
        private TraceHelper _trace;

        #endregion

        #region Public Constructors

        /// <summary>
        /// The device must carry its AddressName before construction, because both the URL and the
        /// tracer are built from it here.
        /// </summary>
        public LexmarkX850e(PrinterDevice printerDevice)
        {
        this._printerDevice = printerDevice;
        this._urlDeviceStatistics = "http://" + printerDevice.AddressName +
                                  "/cgi-bin/dynamic/config/reports/devicestatistics.html";
            this._trace = new TraceHelper("Monitoration", printerDevice.AddressName);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Supplies come entirely from the inherited loader.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }

        public override void LoadCountersList()
        {
            HttpInspector httpDeviceSettings = new HttpInspector(this._urlDeviceStatistics);
            // The page is lowercased so that every marker searched by the parser can be written in
            // lowercase.
            string htmlDeviceSettings = httpDeviceSettings.RequestHTML().ToLower();
            _trace.Write("Html Device Settings " + htmlDeviceSettings.ToString());
            // The result replaces the device's CountersList outright.
            this._printerDevice.CountersList = GetCountersListHtmlParserInPortuguese(htmlDeviceSettings);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Values are read as the text between a label cell and the next '&lt;/p&gt;&lt;/td&gt;',
        /// with spaces removed before Convert.ToInt32, so '1 024' becomes 1024. Only the duplex
        /// block is required. Each job block has an empty catch, so a block that throws only drops
        /// its own counter.
        /// </summary>
        private List<Counter> GetCountersListHtmlParserInPortuguese(string html)
        {
            List<Counter> _countersList = new List<Counter>();

            int index = 0;
            int closeTag = 0;
            string _section = string.Empty;
            string _countersHtmlStrings = string.Empty;
            try
            {
                // A missing heading makes IndexOf return -1, and the next call with that negative
                // start throws, which leads to the fallback.
                index = html.IndexOf("contagem lados de");
                closeTag = html.IndexOf("</table>", index);
                _section = html.Substring(index, closeTag - index);
                // With the 34-character marker at offset 50, the value starts at 84 and ends at
                // the next '</p></td>'.
                index = _section.IndexOf("lados selecionados</p></td><td><p>") + "lados selecionados</p></td><td><p>".Length;
                closeTag = _section.IndexOf("</p></td>", index);
                string _total = _section.Substring(index, closeTag - index).Replace(" ", "");
                Counter _counterBilateral = new Counter(CounterType.PrintsBilateral);
                _counterBilateral.Total = Convert.ToInt32(_total);
                _countersList.Add(_counterBilateral);
            }
            catch
            {
                // The inherited loader fills the device's CountersList, and returning that list
                // lets LoadCountersList assign it back unchanged.
                base.LoadCountersList();
                return this._printerDevice.CountersList;
            }
            try
            {
                // These searches need no ToLower, because the section comes from the page that
                // LoadCountersList has already lowercased.
                index = _section.IndexOf("<b>imprimir</b></p></td>");
                closeTag = _section.IndexOf("fax</b></p>", index);
                string jobs_sectionCopy = _section.Substring(index, closeTag - index);
                index = jobs_sectionCopy.IndexOf("total</p></td><td><p>") + "total</p></td><td><p>".Length;
                closeTag = jobs_sectionCopy.IndexOf("</p></td>", index);
                string totalJobsCopiesBW = jobs_sectionCopy.Substring(index, closeTag - index).Replace(" ", "");
                Counter _counter = new Counter(CounterType.PrintsEngine);
                _counter.Total = Convert.ToInt32(totalJobsCopiesBW);
                _counter.Mono = _counter.Total;
                _countersList.Add(_counter);
            }
            catch
            {
            }
            try
            {
                // The fax job block ends at the next heading ending in 'pia</b></p>'.
                index = _section.IndexOf("<b>fax</b></p></td>");
                closeTag = _section.IndexOf("pia</b></p>", index);
                string jobs_section_PIA = _section.Substring(index, closeTag - index);
                index = jobs_section_PIA.IndexOf("total</p></td><td><p>") + "total</p></td><td><p>".Length;
                closeTag = jobs_section_PIA.IndexOf("</p></td>", index);
                string totalJobsCopiesBW = jobs_section_PIA.Substring(index, closeTag - index).Replace(" ", "");
                Counter _counter = new Counter(CounterType.MonoFax);
                _counter.Total = Convert.ToInt32(totalJobsCopiesBW);
                _counter.Mono = _counter.Total;
                _countersList.Add(_counter);
            }
            catch
            {
            }
            try
            {
                index = _section.IndexOf("pia</b></p></td>");
                // With no following heading, the end is set 60 characters past the start of the
                // first 'total</p></td>', so the slice extends past that label and the following
                // searches can find the label and its value inside it.
                closeTag = _section.IndexOf("total</p></td>", index) + 60;
                string jobs_section_Network = _section.Substring(index, closeTag - index);
                index = jobs_section_Network.IndexOf("total</p></td><td><p>") + "total</p></td><td><p>".Length;
                closeTag = jobs_section_Network.IndexOf("</p></td>", index);
                string networkTotalCopiesJobsBW = jobs_section_Network.Substring(index, closeTag - index).Replace(" ", "");
                Counter _counter = new Counter(CounterType.MonoEmail);
                _counter.Total = Convert.ToInt32(networkTotalCopiesJobsBW);
                _counter.Mono = _counter.Total;
                _countersList.Add(_counter);
            }
            catch
            {
            }
            // Both strings start empty, so the coloured-sides argument stays empty when that block
            // is not found.
            string stringCounterX850e = "";
            string stringCounterCoresX850e = "";
            try
            {
                // Each block runs from its heading to the next 'total</p></td>', so the slice
                // stops just before the text 'total' of that row.
                index = _section.IndexOf("ticos impressos</b></p></td><td><p>");
                closeTag = _section.ToLower().IndexOf("total</p></td>", index);
                stringCounterX850e = _section.Substring(index, closeTag - index);
                // The search is nested so that a missing coloured-sides block only blanks that
                // string, while a missing printed-sides block ends parsing.
                try
                {
                    index = _section.IndexOf("lados coloridos impressos</b></p></td><td><p>");
                    closeTag = _section.ToLower().IndexOf("total</p></td>", index);
                    stringCounterCoresX850e = _section.Substring(index, closeTag - index);
                }
                catch
                {
                    stringCounterCoresX850e = "";
                }
            }
            catch
            {
                // Without the printed-sides block, CountersWebParser and the scan counters are
                // both skipped, and the counters read so far are returned.
                return _countersList;
            }
            CountersWebParser parser = new CountersWebParser();
            // The parser's counters are appended after the job counters and before the scan
            // counters.
            _countersList.AddRange(parser.ParseCounters(stringCounterX850e, stringCounterCoresX850e));
            // The scan rows are read from the full page; the last three calls pass the same
            // CounterType, and both flags are always false.
            _countersHtmlStrings = "uso de digitaliza";
            getCounterInHtmlWhere(html, _countersHtmlStrings, "pia", CounterType.MonoDigitalization, false, false, _countersList);
            getCounterInHtmlWhere(html, _countersHtmlStrings, "fax", CounterType.FaxDigitalization, false, false, _countersList);
            getCounterInHtmlWhere(html, _countersHtmlStrings, "rede", CounterType.DigitalizationLanAccess, false, false, _countersList);
            getCounterInHtmlWhere(html, _countersHtmlStrings, "usb direta", CounterType.DigitalizationLanAccess, false, false, _countersList);
            getCounterInHtmlWhere(html, _countersHtmlStrings, "local", CounterType.DigitalizationLanAccess, false, false, _countersList);
            return _countersList;
        }



        /// <summary>
        /// Returns the Language of the selected option, checking English, then Spanish, then
        /// Portuguese. A test of &gt; 0 suffices because the slice always begins with the option
        /// tag. If the select element is absent, the -1 start makes the second IndexOf throw.
        /// </summary>
        private Language GetLanguageHtmlParser(string html)
        {
            int index = html.IndexOf("<select name=\"0.printer.1.14\">");
            int closeTag = html.IndexOf("</select>", index);
            string languageSection = html.Substring(index, closeTag - index);
            index = languageSection.IndexOf("<option selected value=");
            closeTag = languageSection.IndexOf("</option>", index);
            string language = languageSection.Substring(index, closeTag - index);
            if (language.ToLower().IndexOf("english") > 0)
                return Language.EN_EN;
            if (language.ToLower().IndexOf("español") > 0)
                return Language.ES_ES;
            if (language.ToLower().IndexOf("português") > 0)
                return Language.PT_BR;
            return Language.Unknown;
        }
        #endregion
    }
}
