/*
 * Reads the printer's device statistics web page over HTTP and turns its Portuguese-labelled HTML
 * into Counter objects stored on the PrinterDevice. LoadCountersList fetches and lowercases the
 * page, then hands it to a parser that cuts out the table starting at the duplex count and pulls
 * each value by searching for fixed label text. The duplex count acts as a gate: if it cannot be
 * read, the inherited LexmarkStatistics counter loading is used instead. After that gate, a
 * failure in any later counter only drops that counter. Scan counters are handed to the inherited
 * getCounterInHtmlWhere.
 */
using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.DeviceStatistics;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    public class LexmarkX850 : LexmarkStatistics
    {
        #region Private Fields

        /// <summary>
        /// Built once in the constructor from the device address, and requested afresh on every
        /// LoadCountersList call.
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
        /// Stores the device in the inherited _printerDevice field, which LoadCountersList later
        /// writes its result into, so AddressName must already be set when the instance is built.
        /// </summary>
        public LexmarkX850(PrinterDevice printerDevice)
        {
        this._printerDevice = printerDevice;
        this._urlDeviceStatistics = "http://" + printerDevice.AddressName +
                                  "/cgi-bin/dynamic/printer/config/reports/devicestatistics.html";
            this._trace = new TraceHelper("Monitoration", printerDevice.AddressName);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Adds nothing of its own, so supplies come entirely from the inherited loader.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }

        public override void LoadCountersList()
        {
            HttpInspector httpDeviceSettings = new HttpInspector(this._urlDeviceStatistics);
            // Lowercasing the whole page here is what lets the parser match all of its markers in
            // lowercase.
            string htmlDeviceSettings = httpDeviceSettings.RequestHTML().ToLower();
            _trace.Write("Html Device Settings " + htmlDeviceSettings.ToString());
            // The parsed list replaces the device's CountersList outright rather than merging into
            // it.
            this._printerDevice.CountersList = GetCountersListHtmlParserInPortuguese(htmlDeviceSettings);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Each value is the text between a label cell and the next '&lt;/p&gt;&lt;/td&gt;', with
        /// spaces removed before Convert.ToInt32, so '12 345' becomes 12345. Only the first block
        /// is required. Every later block has its own empty catch, so a block that throws, for
        /// example on a non-numeric value, drops just that counter and the list keeps whatever was
        /// already read.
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
                // If the heading is absent, IndexOf gives -1, and the next IndexOf call with a
                // negative start throws, which sends control to the fallback below.
                index = html.IndexOf("contagem lados de");
                closeTag = html.IndexOf("</table>", index);
                _section = html.Substring(index, closeTag - index);
                // Adding the marker length moves past the label to the value. With the
                // 34-character marker at offset 100 in the section, the value starts at 134 and
                // runs to the next '</p></td>'.
                index = _section.IndexOf("lados selecionados</p></td><td><p>") + "lados selecionados</p></td><td><p>".Length;
                closeTag = _section.IndexOf("</p></td>", index);
                string _total = _section.Substring(index, closeTag - index).Replace(" ", "");      
                // Only Total is set on the duplex counter; the counters below also copy Total into
                // Mono.
                Counter _counterBilateral = new Counter(CounterType.PrintsBilateral);
                _counterBilateral.Total = Convert.ToInt32(_total);
                _countersList.Add(_counterBilateral);
            }
            catch
            {
                // When the duplex count cannot be read, the inherited loader fills
                // _printerDevice.CountersList and that list is returned, so LoadCountersList
                // assigns it back to the device.
                base.LoadCountersList();
                return this._printerDevice.CountersList;
            }
            try
            {
                // The print job block runs from the 'imprimir' heading to the next fax heading,
                // and its first 'total' row is read as a monochrome engine count.
                index = _section.ToLower().IndexOf("<b>imprimir</b></p></td>");
                closeTag = _section.ToLower().IndexOf("fax</b></p>", index);
                string jobs_sectionCopy = _section.Substring(index, closeTag - index);
                index = jobs_sectionCopy.ToLower().IndexOf("total</p></td><td><p>") + "total</p></td><td><p>".Length;
                closeTag = jobs_sectionCopy.ToLower().IndexOf("</p></td>", index);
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
                // The fax job block is bounded by the fax heading and the next heading ending in
                // 'pia</b></p>'.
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
                // This block has no following heading to end at. The end is therefore set 60
                // characters past the start of its first 'total</p></td>', so the slice extends
                // past that label and the next two searches can find the label and its value cell
                // inside it.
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
            try
            {
                // The paper-size counters search the whole section rather than a job block and
                // take the first cell after the plain-paper label.
                index = _section.IndexOf("a3-papel comum</p></td><td><p>") + "a3-papel comum</p></td><td><p>".Length;
                closeTag = _section.IndexOf("</p></td>", index);
                string _totalPrintsA3BW = _section.Substring(index, closeTag - index).Replace(" ", "");
                Counter _counter = new Counter(CounterType.PrintsA3BW);
                _counter.Total = Convert.ToInt32(_totalPrintsA3BW);
                _counter.Mono = _counter.Total;
                _countersList.Add(_counter);
            }
            catch
            {
            }
            try
            {
                index = _section.IndexOf("a4-papel comum</p></td><td><p>") + "a4-papel comum</p></td><td><p>".Length;
                closeTag = _section.IndexOf("</p></td>", index);
                string _totalPrintsA4BW = _section.Substring(index, closeTag - index).Replace(" ", "");
                Counter _counter = new Counter(CounterType.PrintsA4BW);
                _counter.Total = Convert.ToInt32(_totalPrintsA4BW);
                _counter.Mono = _counter.Total;
                _countersList.Add(_counter);
            }
            catch
            {
            }
            // The scan rows are read from the full page rather than the section, using a shared
            // heading fragment and a label for each row. The last three calls pass the same
            // CounterType, and both flags are false in every call.
            _countersHtmlStrings = "uso de digitaliza";
            getCounterInHtmlWhere(html, _countersHtmlStrings, "pia", CounterType.MonoDigitalization, false, false, _countersList);
            getCounterInHtmlWhere(html, _countersHtmlStrings, "fax", CounterType.FaxDigitalization, false, false, _countersList);
            getCounterInHtmlWhere(html, _countersHtmlStrings, "rede", CounterType.DigitalizationLanAccess, false, false, _countersList);
            getCounterInHtmlWhere(html, _countersHtmlStrings, "usb direta", CounterType.DigitalizationLanAccess, false, false, _countersList);
            getCounterInHtmlWhere(html, _countersHtmlStrings, "local", CounterType.DigitalizationLanAccess, false, false, _countersList);
            return _countersList;
        }



        /// <summary>
        /// Maps the text of the selected option in a fixed select element to a Language, checking
        /// English, then Spanish, then Portuguese. A test of &gt; 0 is enough because the slice
        /// begins with '&lt;option selected value=', so a language name can never sit at offset 0.
        /// If the select is absent, the -1 start reaches the second IndexOf and throws
        /// ArgumentOutOfRangeException.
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
