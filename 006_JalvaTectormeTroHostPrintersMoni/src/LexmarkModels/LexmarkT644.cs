/*
 * Reads a networked printer's supply levels and usage counters and stores them on the device
 * object passed to the constructor. Supply levels are copied by position from a status query onto
 * the list the base class loads. Counters come from the device statistics web page:
 * LoadCountersList fetches it once to detect the page language, fetches it again with the same
 * cookie, and hands the HTML to one of three parsers. Each parser walks fixed label strings with
 * IndexOf and Substring, cutting out the counter table and then smaller sections, and turns the
 * text between a label cell and the next closing cell into an integer. Most counters sit in their
 * own try block, so a missing or unparsable row drops only that counter; counters built here are
 * added only when their total is above zero.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    /// <summary>
    /// Subclass that overrides supply and counter loading for one printer model. The constructor
    /// must run first, because every method reads the device and URL it stores.
    /// </summary>
    public class LexmarkT644 : LexmarkStatistics
    {
        #region Private Variables
        private string _urlGeneralSettings;
        /// <summary>
        /// Address of the statistics page. Both requests in LoadCountersList go to it, and each of
        /// the three parsers reads the HTML it returns.
        /// </summary>
        private string _urlDeviceStatistics;
        #endregion

        #region Public Methods

        /// <summary>
        /// Takes the device to monitor and builds each page address by putting AddressName between
        /// a plain http prefix and a fixed path. AddressName must therefore be a bare host name or
        /// address, with no scheme and no trailing slash.
        /// </summary>
        public LexmarkT644(PrinterDevice printerDevice)
        {
            // _printerDevice is not declared in this class, so it comes from the base class. Its
            // supplies list, credentials and counters list are what the other methods read and
            // fill.
            _printerDevice = printerDevice;
            _urlGeneralSettings = "http://" + printerDevice.AddressName + "/cgi-bin/dynamic/config/gen/general.html";
            _urlDeviceStatistics = "http://" + printerDevice.AddressName + "/cgi-bin/dynamic/config/reports/devicestatistics.html";
        }

        /// <summary>
        /// Fills supply levels in two steps. The base class loader runs first, then a status query
        /// to the resolved IP address gives one integer per supply, and each integer is written
        /// into StatusRemain.
        /// </summary>
        public override void LoadSuppliesList()
        {
            // This must come first: the loop below takes its count from SuppliesList, so the list
            // has to be in place before levels are written onto it.
            base.LoadSuppliesList();

            // Atualizando o nível dos suprimentos.

            NpapHelper npap = new NpapHelper(_printerDevice.IpAddressResolved);
            // Statuses are matched to supplies by position alone, not by name or type. The query
            // must return them in the same order the base loader built the list.
            List<int> suppliesStatus = npap.GetAllSuppliesStatus();

            // Because this is a List indexer, a status list shorter than SuppliesList throws
            // ArgumentOutOfRangeException partway through; earlier supplies are then already
            // updated and later ones are left untouched. Extra statuses are ignored. Example:
            // three supplies and statuses [80, 45, 10] give the second supply a StatusRemain of
            // 45.
            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                _printerDevice.SuppliesList[i].StatusRemain = suppliesStatus[i];
            }
        }

        /// <summary>
        /// Replaces the device's CountersList with counters parsed from the statistics page. The
        /// page is requested twice: the first response only decides which parser to use, and the
        /// second is the one parsed. Nothing is assigned when detection fails, so the previous list
        /// stays.
        /// </summary>
        public override void LoadCountersList()
        {
            HttpInspector http = new HttpInspector(_urlDeviceStatistics, _printerDevice.HttpCredential.UserName, _printerDevice.HttpCredential.Password);

            // Both requests carry the language cookie. The language is detected from this first
            // response.
            http.Cookies = new System.Net.Cookie[] { new System.Net.Cookie("lexlang", "16") }; // idioma para português.

            // This response is used only for language detection; none of its counters are read.
            string html = http.RequestHTML();

            // Detection looks for marker words anywhere in the page. GetLanguageHtmlParser sets
            // the order in which they are tried.
            Language language = GetLanguageHtmlParser(html);

            // An unrecognised page stops the load with a localised exception from the resource key
            // "Parser". This happens before any assignment, so CountersList keeps whatever it
            // held.
            if (language == Language.Unknown) throw new Exception(Core.Globalization.ResourceHelper.GetString("Parser"));

            // A new inspector is built with the same cookie, and the parser picked from the first
            // response is run on this second response. Both responses must therefore come back in
            // the same language, or every label search in the chosen parser misses.
            http = new HttpInspector(_urlDeviceStatistics, _printerDevice.HttpCredential.UserName, _printerDevice.HttpCredential.Password);
            http.Cookies = new System.Net.Cookie[] { new System.Net.Cookie("lexlang", "16") }; // idioma para português.

            // This second response replaces html. From here on, only it is passed to a parser.
            html = http.RequestHTML();

            // Each case assigns the parser's result directly, so the new list replaces the old one
            // rather than merging with it. An empty list from a parser leaves the device with no
            // counters.
            switch (language)
            {
                case Language.EN_EN: _printerDevice.CountersList = GetCountersListHtmlParserInEnglish(html); break;
                case Language.ES_ES: _printerDevice.CountersList = GetCountersListHtmlParserInEspanol(html); break;
                case Language.PT_BR: _printerDevice.CountersList = GetCountersListHtmlParserInPortuguese(html); break;
                default: throw new Exception(Core.Globalization.ResourceHelper.GetString("Parser"));
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Parses the Portuguese page. Unlike the other two parsers, it falls back to the base
        /// class counter loader when the counter table or its first value cannot be read. After
        /// that point, each group of rows has its own try, so a failure only drops single counters.
        /// Scan counts are read through getCounterInHtmlWhere with the same section label and a
        /// different row label for each call. The rows for USB and local scanning are passed
        /// CounterType.NetworkScan, the same type as the network row.
        /// </summary>
        private List<Counter> GetCountersListHtmlParserInPortuguese(string html)
        {
            List<Counter> countersList = new List<Counter>();

            // i and j are shared cursors. Every step sets i to the start of a value and j to its
            // end before slicing, so no step depends on the cursor values left by the step before
            // it.
            int i = 0;
            int j = 0;
            // htmlPart holds the counter table once the first try succeeds. Most later sections
            // search only inside it, while the duplex step and the scan calls search the whole
            // page.
            string htmlPart = string.Empty;
            Counter counter = new Counter();

            // If anything in this block throws, for example because the table anchor is absent or
            // the first value is not a number, the catch calls the base loader and returns the
            // device's CountersList. LoadCountersList then assigns that list back to the device,
            // and none of the counters below are read.
            try
            {
                // The anchor is matched case-sensitively on the original text. The end tag is
                // found in a lowercased copy, so an upper-case TABLE tag also ends the section;
                // lowercasing keeps the string length, so the index found there is valid in html.
                // If the anchor is missing, i is -1 and IndexOf with that start index throws
                // ArgumentOutOfRangeException, which takes the fallback path.
                i = html.IndexOf("Contagem lados de m");
                j = html.ToLower().IndexOf("</table>", i);
                // Substring(i, j - i) keeps the text from the anchor up to, but not including, the
                // end tag.
                htmlPart = html.Substring(i, j - i);

                // This value pattern is used throughout. i is the label's index plus the label's
                // length, so it points just past the cell that holds the label, and j is the next
                // closing cell tag. Example: in "Lados selecionados</p></td><td><p>12
                // 345</p></td>", the slice is "12 345".
                i = htmlPart.IndexOf("Lados selecionados</p></td><td><p>") + "Lados selecionados</p></td><td><p>".Length;
                j = htmlPart.IndexOf("</p></td>", i);
                // Spaces are removed before conversion, so a count shown with grouping spaces,
                // such as "12 345", parses as 12345.
                string printMono = htmlPart.Substring(i, j - i).Replace(" ", "");

                //
                // Net Value
                //
                counter = new Counter(CounterType.NetValoresLiquidos);
                // Convert.ToInt32 throws FormatException on text that is not a whole number and
                // OverflowException on a value beyond the int range. Here either one leads to the
                // fallback.
                counter.Total = Convert.ToInt32(printMono);
                // Every counter this method adds follows the same above-zero rule, so a counter
                // that reads 0 is left out rather than stored as zero.
                if (counter.Total > 0) countersList.Add(counter);
            }
            catch { base.LoadCountersList(); return _printerDevice.CountersList; }

            //
            // PRINTS
            //
            try
            {
                // The print section is cut from its bold label to 60 characters past the start of
                // the next "Total" row label. That label, "Total</p></td><td><p>", is 21
                // characters long, which leaves 39 characters for the total's digits and its
                // closing tags. If the page ends sooner, Substring throws and the print counter is
                // left out.
                i = htmlPart.IndexOf("<b>Imprimir</b></p></td><td><p>");
                j = htmlPart.IndexOf("Total</p></td><td><p>", i) + 60;
                string htmlSubPart = htmlPart.Substring(i, j - i);

                // "Monocrom" is found first and then skipped by the length of the full label,
                // where the single character between "Monocrom" and "tica" counts as one. The skip
                // is 29 characters, so it lands on the value only when the page's label has that
                // same length.
                i = htmlSubPart.IndexOf("Monocrom") + "Monocrom?tica</p></td><td><p>".Length;
                j = htmlSubPart.IndexOf("</p></td>", i);
                // Any ">" left in the mono slice is stripped, along with spaces, before the number
                // is read.
                string printMono = htmlSubPart.Substring(i, j - i).Replace(" ", "").Replace(">", "");

                // IndexOf starts from the beginning of the sub-part here, so it finds the first
                // Total row in the print section, the same one the 60-character cut was measured
                // from.
                i = htmlSubPart.IndexOf("Total</p></td><td><p>") + "Total</p></td><td><p>".Length;
                j = htmlSubPart.IndexOf("</p></td>", i);
                string printTotal = htmlSubPart.Substring(i, j - i).Replace(" ", "");

                //
                // Printer Page
                //
                counter = new Counter(CounterType.PrinterPage);
                counter.Total = Convert.ToInt32(printTotal);
                counter.Mono = Convert.ToInt32(printMono);
                // Colour is not read from the page; it is the total minus mono. Example: a total
                // of 5000 and a mono count of 3200 give a colour count of 1800.
                counter.Color = counter.Total - counter.Mono;
                if (counter.Total > 0) countersList.Add(counter);
            }
            catch { }

            //
            // FAXES
            //
            try
            {
                // Same steps as the print section, anchored on the fax label. Because the catch is
                // empty, a page without a fax section simply has no FaxPage counter.
                i = htmlPart.IndexOf("<b>Fax</b></p></td><td><p>");
                j = htmlPart.IndexOf("Total</p></td><td><p>", i) + 60;
                string htmlSubPart = htmlPart.Substring(i, j - i);

                // The skip length comes from a label spelled "Monocromatica", which is also 29
                // characters, so it matches the print section's skip.
                i = htmlSubPart.IndexOf("Monocrom") + "Monocromatica</p></td><td><p>".Length;
                j = htmlSubPart.IndexOf("</p></td>", i);
                string faxMono = htmlSubPart.Substring(i, j - i).Replace(" ", "").Replace(">", "");

                i = htmlSubPart.IndexOf("Total</p></td><td><p>") + "Total</p></td><td><p>".Length;
                j = htmlSubPart.IndexOf("</p></td>", i);
                string faxTotal = htmlSubPart.Substring(i, j - i).Replace(" ", "");

                //
                // Fax Page
                //
                counter = new Counter(CounterType.FaxPage);
                counter.Total = Convert.ToInt32(faxTotal);
                counter.Mono = Convert.ToInt32(faxMono);
                counter.Color = counter.Total - counter.Mono;
                if (counter.Total > 0) countersList.Add(counter);
            }
            catch { }

            //
            // COPYS
            //
            try
            {
                // The anchor matches a bold label ending in "pia". IndexOf takes the first such
                // label in the table.
                i = htmlPart.IndexOf("pia</b></p></td><td><p>");
                j = htmlPart.IndexOf("Total</p></td><td><p>", i) + 60;
                string htmlSubPart = htmlPart.Substring(i, j - i);

                i = htmlSubPart.IndexOf("Monocrom") + "Monocromatica</p></td><td><p>".Length;
                j = htmlSubPart.IndexOf("</p></td>", i);
                string copyMono = htmlSubPart.Substring(i, j - i).Replace(" ", "").Replace(">", "");

                i = htmlSubPart.IndexOf("Total</p></td><td><p>") + "Total</p></td><td><p>".Length;
                j = htmlSubPart.IndexOf("</p></td>", i);
                string copyTotal = htmlSubPart.Substring(i, j - i).Replace(" ", "");

                //
                // Copy Page
                //
                counter = new Counter(CounterType.CopyPage);
                counter.Total = Convert.ToInt32(copyTotal);
                counter.Mono = Convert.ToInt32(copyMono);
                counter.Color = counter.Total - counter.Mono;
                if (counter.Total > 0) countersList.Add(counter);
            }
            catch { }

            //
            // CountersA3
            //
            string strPagesPrint = "";
            // strPagesPrint and strFacesPrint hold the mono and colour side tables that every
            // paper size step searches. An empty strFacesPrint means no colour section was found,
            // and each size then counts mono only.
            string strFacesPrint = "";
            try
            {
                // The mono section runs from its label to the first "Total" after it, so it holds
                // only the per-size rows that come before that word.
                i = htmlPart.IndexOf("ticos impressos</b></p></td><td><p>");
                j = htmlPart.IndexOf("Total", i);
                strPagesPrint = htmlPart.Substring(i, j - i);

                try
                {
                    // The colour section is optional. Its inner catch leaves strFacesPrint empty,
                    // which sends each size step to its mono-only branch instead of failing.
                    i = htmlPart.IndexOf("Lados coloridos impressos</b></p></td><td><p>");
                    j = htmlPart.IndexOf("Total", i);
                    strFacesPrint = htmlPart.Substring(i, j - i);
                }
                catch { }
            }
            catch
            {
                // Returning here also skips the duplex step and the scan calls further down, even
                // though those search the whole page and not these sections.
                return countersList; // Não contabilizou, sem os A3 e A4.
            }

            //
            // PRINTS A3
            //
            try
            {
                // Each size step needs its plain paper row in the mono section. If that lookup
                // fails, the outer catch drops the whole size counter, including any custom type
                // rows.
                i = strPagesPrint.IndexOf("A3-Papel comum</p></td><td><p>") + "A3-Papel comum</p></td><td><p>".Length;
                j = strPagesPrint.IndexOf("</p></td>", i);
                string printMono = strPagesPrint.Substring(i, j - i).Replace(" ", "");

                //
                // Printer A3
                //
                counter = new Counter(CounterType.PrinterA3);
                // The plain paper row sets Mono; every later mono row adds to it.
                counter.Mono = Convert.ToInt32(printMono);

                try
                {
                    // Custom type rows are optional. Each sits in its own try, so a missing row
                    // adds nothing and the next row is still tried.
                    i = strPagesPrint.IndexOf("A3-Tipo personalizado 6</p></td><td><p>") + "A3-Tipo personalizado 6</p></td><td><p>".Length;
                    j = strPagesPrint.IndexOf("</p></td>", i);
                    printMono = strPagesPrint.Substring(i, j - i).Replace(" ", "");
                    counter.Mono += Convert.ToInt32(printMono);
                }
                catch { }

                try
                {
                    i = strPagesPrint.IndexOf("A3-Tipo personalizado 2</p></td><td><p>") + "A3-Tipo personalizado 2</p></td><td><p>".Length;
                    j = strPagesPrint.IndexOf("</p></td>", i);
                    printMono = strPagesPrint.Substring(i, j - i).Replace(" ", "");
                    counter.Mono += Convert.ToInt32(printMono);
                }
                catch { }

                // In the colour branch, the plain paper row is read outside any inner try. If the
                // colour section lacks it, the outer catch drops this size's counter even though
                // its mono count was read.
                if (strFacesPrint != "")
                {
                    i = strFacesPrint.IndexOf("A3-Papel comum</p></td><td><p>") + "A3-Papel comum</p></td><td><p>".Length;
                    j = strFacesPrint.IndexOf("</p></td>", i);
                    printMono = strFacesPrint.Substring(i, j - i).Replace(" ", "");
                    // The first colour row sets Color, and the rows after it add to it, in the
                    // same way Mono is built.
                    counter.Color = Convert.ToInt32(printMono);

                    try
                    {
                        i = strFacesPrint.IndexOf("A3-Tipo personalizado 6</p></td><td><p>") + "A3-Tipo personalizado 6</p></td><td><p>".Length;
                        j = strFacesPrint.IndexOf("</p></td>", i);
                        printMono = strFacesPrint.Substring(i, j - i).Replace(" ", "");
                        counter.Color += Convert.ToInt32(printMono);
                    }
                    catch { }

                    try
                    {
                        i = strFacesPrint.IndexOf("A3-Tipo personalizado 2</p></td><td><p>") + "A3-Tipo personalizado 2</p></td><td><p>".Length;
                        j = strFacesPrint.IndexOf("</p></td>", i);
                        printMono = strFacesPrint.Substring(i, j - i).Replace(" ", "");
                        counter.Color += Convert.ToInt32(printMono);
                    }
                    catch { }

                    // Total is a sum, not a value read from the page. Example: plain mono 100,
                    // custom type 6 mono 20 and plain colour 50 give Mono 120, Color 50 and Total
                    // 170.
                    counter.Total = counter.Mono + counter.Color;
                }
                else
                {
                    // Without a colour section, Color keeps whatever the Counter constructor set,
                    // and Total equals Mono.
                    counter.Total = counter.Mono;
                }

                if (counter.Total > 0) countersList.Add(counter);
            }
            catch { }

            //
            // PRINTS A4
            //
            try
            {
                // A4 gathers more mono rows than the other sizes: custom types 1 to 6,
                // "Etiquetas", "Timbrado", the preprinted and transparency rows, and the card row.
                i = strPagesPrint.IndexOf("A4-Papel comum</p></td><td><p>") + "A4-Papel comum</p></td><td><p>".Length;
                j = strPagesPrint.IndexOf("</p></td>", i);
                string printMono = strPagesPrint.Substring(i, j - i).Replace(" ", "");

                //
                // Printer A4
                //
                counter = new Counter(CounterType.PrinterA4);
                counter.Mono = Convert.ToInt32(printMono);

                try
                {
                    i = strPagesPrint.IndexOf("A4-Tipo personalizado 1</p></td><td><p>") + "A4-Tipo personalizado 1</p></td><td><p>".Length;
                    j = strPagesPrint.IndexOf("</p></td>", i);
                    printMono = strPagesPrint.Substring(i, j - i).Replace(" ", "");
                    counter.Mono += Convert.ToInt32(printMono);
                }
                catch { }

                try
                {
                    i = strPagesPrint.IndexOf("A4-Tipo personalizado 3</p></td><td><p>") + "A4-Tipo personalizado 3</p></td><td><p>".Length;
                    j = strPagesPrint.IndexOf("</p></td>", i);
                    printMono = strPagesPrint.Substring(i, j - i).Replace(" ", "");
                    counter.Mono += Convert.ToInt32(printMono);
                }
                catch { }

                try
                {
                    i = strPagesPrint.IndexOf("A4-Tipo personalizado 4</p></td><td><p>") + "A4-Tipo personalizado 4</p></td><td><p>".Length;
                    j = strPagesPrint.IndexOf("</p></td>", i);
                    printMono = strPagesPrint.Substring(i, j - i).Replace(" ", "");
                    counter.Mono += Convert.ToInt32(printMono);
                }
                catch { }

                try
                {
                    i = strPagesPrint.IndexOf("A4-Tipo personalizado 5</p></td><td><p>") + "A4-Tipo personalizado 5</p></td><td><p>".Length;
                    j = strPagesPrint.IndexOf("</p></td>", i);
                    printMono = strPagesPrint.Substring(i, j - i).Replace(" ", "");
                    counter.Mono += Convert.ToInt32(printMono);
                }
                catch { }

                try
                {
                    i = strPagesPrint.IndexOf("A4-Tipo personalizado 6</p></td><td><p>") + "A4-Tipo personalizado 6</p></td><td><p>".Length;
                    j = strPagesPrint.IndexOf("</p></td>", i);
                    printMono = strPagesPrint.Substring(i, j - i).Replace(" ", "");
                    counter.Mono += Convert.ToInt32(printMono);
                }
                catch { }

                try
                {
                    i = strPagesPrint.IndexOf("A4-Tipo personalizado 2</p></td><td><p>") + "A4-Tipo personalizado 2</p></td><td><p>".Length;
                    j = strPagesPrint.IndexOf("</p></td>", i);
                    printMono = strPagesPrint.Substring(i, j - i).Replace(" ", "");
                    counter.Mono += Convert.ToInt32(printMono);
                }
                catch { }

                try
                {
                    i = strPagesPrint.IndexOf("A4-Etiquetas</p></td><td><p>") + "A4-Etiquetas</p></td><td><p>".Length;
                    j = strPagesPrint.IndexOf("</p></td>", i);
                    printMono = strPagesPrint.Substring(i, j - i).Replace(" ", "");
                    counter.Mono += Convert.ToInt32(printMono);
                }
                catch { }

                try
                {
                    i = strPagesPrint.IndexOf("A4-Timbrado</p></td><td><p>") + "A4-Timbrado</p></td><td><p>".Length;
                    j = strPagesPrint.IndexOf("</p></td>", i);
                    printMono = strPagesPrint.Substring(i, j - i).Replace(" ", "");
                    counter.Mono += Convert.ToInt32(printMono);
                }
                catch { }

                try
                {
                    // Only "A4-Pr" is searched, but the skip uses the full label length of 31
                    // characters. The accented letter must therefore be a single character in the
                    // page for the skip to land on the value.
                    i = strPagesPrint.IndexOf("A4-Pr") + "A4-Pré-impresso</p></td><td><p>".Length;
                    j = strPagesPrint.IndexOf("</p></td>", i);
                    printMono = strPagesPrint.Substring(i, j - i).Replace(" ", "");
                    counter.Mono += Convert.ToInt32(printMono);
                }
                catch { }

                try
                {
                    // Same approach: "A4-Transpar" is searched, and the 32-character full label is
                    // skipped.
                    i = strPagesPrint.IndexOf("A4-Transpar") + "A4-Transparência</p></td><td><p>".Length;
                    j = strPagesPrint.IndexOf("</p></td>", i);
                    printMono = strPagesPrint.Substring(i, j - i).Replace(" ", "");
                    counter.Mono += Convert.ToInt32(printMono);
                }
                catch { }

                try
                {
                    // This takes the A4 card row ("A4-Cartões"), whose label ends in "es"; it is
                    // looked for from that row on so that no other row ending in "es" is taken.
                    i = strPagesPrint.IndexOf("es</p></td><td><p>", strPagesPrint.IndexOf("A4-Cart")) + "es</p></td><td><p>".Length;
                    j = strPagesPrint.IndexOf("</p></td>", i);
                    printMono = strPagesPrint.Substring(i, j - i).Replace(" ", "");
                    counter.Mono += Convert.ToInt32(printMono);
                }
                catch { }

                // The colour side adds custom types 1 to 6, "Etiquetas", "Timbrado" and the card
                // row, but not the preprinted or transparency rows that the mono side counts.
                if (strFacesPrint != "")
                {
                    i = strFacesPrint.IndexOf("A4-Papel comum</p></td><td><p>") + "A4-Papel comum</p></td><td><p>".Length;
                    j = strFacesPrint.IndexOf("</p></td>", i);
                    printMono = strFacesPrint.Substring(i, j - i).Replace(" ", "");
                    // As for A3, a missing A4 plain paper row in the colour section drops the
                    // whole A4 counter.
                    counter.Color = Convert.ToInt32(printMono);

                    try
                    {
                        i = strFacesPrint.IndexOf("A4-Tipo personalizado 1</p></td><td><p>") + "A4-Tipo personalizado 1</p></td><td><p>".Length;
                        j = strFacesPrint.IndexOf("</p></td>", i);
                        printMono = strFacesPrint.Substring(i, j - i).Replace(" ", "");
                        counter.Color += Convert.ToInt32(printMono);
                    }
                    catch { }

                    try
                    {
                        i = strFacesPrint.IndexOf("A4-Tipo personalizado 2</p></td><td><p>") + "A4-Tipo personalizado 2</p></td><td><p>".Length;
                        j = strFacesPrint.IndexOf("</p></td>", i);
                        printMono = strFacesPrint.Substring(i, j - i).Replace(" ", "");
                        counter.Color += Convert.ToInt32(printMono);
                    }
                    catch { }

                    try
                    {
                        i = strFacesPrint.IndexOf("A4-Tipo personalizado 3</p></td><td><p>") + "A4-Tipo personalizado 3</p></td><td><p>".Length;
                        j = strFacesPrint.IndexOf("</p></td>", i);
                        printMono = strFacesPrint.Substring(i, j - i).Replace(" ", "");
                        counter.Color += Convert.ToInt32(printMono);
                    }
                    catch { }

                    try
                    {
                        i = strFacesPrint.IndexOf("A4-Tipo personalizado 4</p></td><td><p>") + "A4-Tipo personalizado 4</p></td><td><p>".Length;
                        j = strFacesPrint.IndexOf("</p></td>", i);
                        printMono = strFacesPrint.Substring(i, j - i).Replace(" ", "");
                        counter.Color += Convert.ToInt32(printMono);
                    }
                    catch { }

                    try
                    {
                        i = strFacesPrint.IndexOf("A4-Tipo personalizado 5</p></td><td><p>") + "A4-Tipo personalizado 5</p></td><td><p>".Length;
                        j = strFacesPrint.IndexOf("</p></td>", i);
                        printMono = strFacesPrint.Substring(i, j - i).Replace(" ", "");
                        counter.Color += Convert.ToInt32(printMono);
                    }
                    catch { }

                    try
                    {
                        i = strFacesPrint.IndexOf("A4-Tipo personalizado 6</p></td><td><p>") + "A4-Tipo personalizado 6</p></td><td><p>".Length;
                        j = strFacesPrint.IndexOf("</p></td>", i);
                        printMono = strFacesPrint.Substring(i, j - i).Replace(" ", "");
                        counter.Color += Convert.ToInt32(printMono);
                    }
                    catch { }

                    try
                    {
                        i = strFacesPrint.IndexOf("A4-Etiquetas</p></td><td><p>") + "A4-Etiquetas</p></td><td><p>".Length;
                        j = strFacesPrint.IndexOf("</p></td>", i);
                        printMono = strFacesPrint.Substring(i, j - i).Replace(" ", "");
                        counter.Color += Convert.ToInt32(printMono);
                    }
                    catch { }

                    try
                    {
                        i = strFacesPrint.IndexOf("A4-Timbrado</p></td><td><p>") + "A4-Timbrado</p></td><td><p>".Length;
                        j = strFacesPrint.IndexOf("</p></td>", i);
                        printMono = strFacesPrint.Substring(i, j - i).Replace(" ", "");
                        counter.Color += Convert.ToInt32(printMono);
                    }
                    catch { }

                    try
                    {
                        // As in the mono section, this adds the A4 card row of the colour section.
                        i = strFacesPrint.IndexOf("es</p></td><td><p>", strFacesPrint.IndexOf("A4-Cart")) + "es</p></td><td><p>".Length;
                        j = strFacesPrint.IndexOf("</p></td>", i);
                        printMono = strFacesPrint.Substring(i, j - i).Replace(" ", "");
                        counter.Color += Convert.ToInt32(printMono);
                    }
                    catch { }

                    counter.Total = counter.Mono + counter.Color;
                }
                else
                {
                    counter.Total = counter.Mono;
                }

                if (counter.Total > 0) countersList.Add(counter);
            }
            catch { }

            //
            // PRINTS A5
            //
            try
            {
                // Besides plain paper, A5 adds only custom type 6, on each side.
                i = strPagesPrint.IndexOf("A5-Papel comum</p></td><td><p>") + "A5-Papel comum</p></td><td><p>".Length;
                j = strPagesPrint.IndexOf("</p></td>", i);
                string printMono = strPagesPrint.Substring(i, j - i).Replace(" ", "");

                //
                // Printer A5
                //
                counter = new Counter(CounterType.PrinterA5);
                counter.Mono = Convert.ToInt32(printMono);

                try
                {
                    i = strPagesPrint.IndexOf("A5-Tipo personalizado 6</p></td><td><p>") + "A5-Tipo personalizado 6</p></td><td><p>".Length;
                    j = strPagesPrint.IndexOf("</p></td>", i);
                    printMono = strPagesPrint.Substring(i, j - i).Replace(" ", "");
                    counter.Mono += Convert.ToInt32(printMono);
                }
                catch { }

                if (strFacesPrint != "")
                {
                    i = strFacesPrint.IndexOf("A5-Papel comum</p></td><td><p>") + "A5-Papel comum</p></td><td><p>".Length;
                    j = strFacesPrint.IndexOf("</p></td>", i);
                    printMono = strFacesPrint.Substring(i, j - i).Replace(" ", "");
                    counter.Color = Convert.ToInt32(printMono);

                    try
                    {
                        i = strFacesPrint.IndexOf("A5-Tipo personalizado 6</p></td><td><p>") + "A5-Tipo personalizado 6</p></td><td><p>".Length;
                        j = strFacesPrint.IndexOf("</p></td>", i);
                        printMono = strFacesPrint.Substring(i, j - i).Replace(" ", "");
                        counter.Color += Convert.ToInt32(printMono);
                    }
                    catch { }

                    counter.Total = counter.Mono + counter.Color;
                }
                else
                {
                    counter.Total = counter.Mono;
                }

                if (counter.Total > 0) countersList.Add(counter);
            }
            catch { }

            //
            // PRINTS OFICIO
            //
            string strCartaPrints = "";
            // The Ofício counter is created before any lookup, so the custom type rows below can
            // add to it even when the plain paper row is missing. In that case Mono starts from
            // whatever the constructor set.
            counter = new Counter(CounterType.PrinterLegal);
            try
            {
                // The label is matched by its ending, "cio-Papel comum", so the first row in the
                // mono section that ends this way is the one read.
                i = strPagesPrint.IndexOf("cio-Papel comum</p></td><td><p>") + "cio-Papel comum</p></td><td><p>".Length;
                j = strPagesPrint.IndexOf("</p></td>", i);
                strCartaPrints = strPagesPrint.Substring(i, j - i).Replace(" ", "");

                //
                // Printer Legal
                //
                counter = new Counter(CounterType.PrinterLegal);
                // When the plain paper row is read, the counter created just above replaces the
                // earlier one, so nothing carries over from it.
                counter.Mono = Convert.ToInt32(strCartaPrints);
            }
            catch { }

            // These lookups sit outside the plain paper try, so they run whether or not it
            // succeeded. Each one adds to whichever counter object is current.
            try
            {
                i = strPagesPrint.IndexOf("cio-Tipo personalizado 6</p></td><td><p>") + "cio-Tipo personalizado 6</p></td><td><p>".Length;
                j = strPagesPrint.IndexOf("</p></td>", i);
                strCartaPrints = strPagesPrint.Substring(i, j - i).Replace(" ", "");
                counter.Mono += Convert.ToInt32(strCartaPrints);
            }
            catch { }

            try
            {
                // A second variant of the size's label, with " 2" before the dash, is also summed
                // into Mono.
                i = strPagesPrint.IndexOf("cio 2-Tipo personalizado 6</p></td><td><p>") + "cio 2-Tipo personalizado 6</p></td><td><p>".Length;
                j = strPagesPrint.IndexOf("</p></td>", i);
                strCartaPrints = strPagesPrint.Substring(i, j - i).Replace(" ", "");
                counter.Mono += Convert.ToInt32(strCartaPrints);
            }
            catch { }

            try
            {
                // As with A4, the search uses a short prefix and then skips the full 32-character
                // "cio-Pré-impresso" label.
                i = strPagesPrint.IndexOf("cio-Pr") + "cio-Pré-impresso</p></td><td><p>".Length;
                j = strPagesPrint.IndexOf("</p></td>", i);
                strCartaPrints = strPagesPrint.Substring(i, j - i).Replace(" ", "");
                counter.Mono += Convert.ToInt32(strCartaPrints);
            }
            catch { }

            // A missing plain paper row in this colour step drops this size counter.
            try
            {
            if (strFacesPrint != "")
            {
                i = strFacesPrint.IndexOf("cio-Papel comum</p></td><td><p>") + "cio-Papel comum</p></td><td><p>".Length;
                j = strFacesPrint.IndexOf("</p></td>", i);
                strCartaPrints = strFacesPrint.Substring(i, j - i).Replace(" ", "");
                counter.Color = Convert.ToInt32(strCartaPrints);

                try
                {
                    i = strFacesPrint.IndexOf("cio-Tipo personalizado 6</p></td><td><p>") + "cio-Tipo personalizado 6</p></td><td><p>".Length;
                    j = strFacesPrint.IndexOf("</p></td>", i);
                    strCartaPrints = strFacesPrint.Substring(i, j - i).Replace(" ", "");
                    counter.Color += Convert.ToInt32(strCartaPrints);
                }
                catch { }

                // The same sum rule applies: with colour rows, Total is Mono plus Color.
                counter.Total = counter.Mono + counter.Color;
            }
            else
            {
                counter.Total = counter.Mono;
            }

            // As for the other sizes, this add is inside a try.
            if (counter.Total > 0) countersList.Add(counter);
            }
            catch { }

            // The "Executivo" rows go into PrinterExecutive: plain paper plus custom type 6, on
            // each side.
            try
            {
                i = strPagesPrint.IndexOf("Executivo-Papel comum</p></td><td><p>") + "Executivo-Papel comum</p></td><td><p>".Length;
                j = strPagesPrint.IndexOf("</p></td>", i);
                string printMono = strPagesPrint.Substring(i, j - i).Replace(" ", "");

                //
                // Printer Executive
                //
                counter = new Counter(CounterType.PrinterExecutive);
                counter.Mono = Convert.ToInt32(printMono);

                try
                {
                    i = strPagesPrint.IndexOf("Executivo-Tipo personalizado 6</p></td><td><p>") + "Executivo-Tipo personalizado 6</p></td><td><p>".Length;
                    j = strPagesPrint.IndexOf("</p></td>", i);
                    printMono = strPagesPrint.Substring(i, j - i).Replace(" ", "");
                    counter.Mono += Convert.ToInt32(printMono);
                }
                catch { }

                if (strFacesPrint != "")
                {
                    i = strFacesPrint.IndexOf("Executivo-Papel comum</p></td><td><p>") + "Executivo-Papel comum</p></td><td><p>".Length;
                    j = strFacesPrint.IndexOf("</p></td>", i);
                    printMono = strFacesPrint.Substring(i, j - i).Replace(" ", "");
                    counter.Color = Convert.ToInt32(printMono);

                    try
                    {
                        i = strFacesPrint.IndexOf("Executivo-Tipo personalizado 6</p></td><td><p>") + "Executivo-Tipo personalizado 6</p></td><td><p>".Length;
                        j = strFacesPrint.IndexOf("</p></td>", i);
                        printMono = strFacesPrint.Substring(i, j - i).Replace(" ", "");
                        counter.Color += Convert.ToInt32(printMono);
                    }
                    catch { }

                    counter.Total = counter.Mono + counter.Color;
                }
                else
                {
                    counter.Total = counter.Mono;
                }

                if (counter.Total > 0) countersList.Add(counter);
            }
            catch { }

            // The "Carta" rows are stored as PrinterLetter, with the same plain paper and custom
            // type 6 rows on each side.
            try
            {
                i = strPagesPrint.IndexOf("Carta-Papel comum</p></td><td><p>") + "Carta-Papel comum</p></td><td><p>".Length;
                j = strPagesPrint.IndexOf("</p></td>", i);
                string printMono = strPagesPrint.Substring(i, j - i).Replace(" ", "");

                //
                // Printer Letter
                //
                counter = new Counter(CounterType.PrinterLetter);
                counter.Mono = Convert.ToInt32(printMono);

                try
                {
                    i = strPagesPrint.IndexOf("Carta-Tipo personalizado 6</p></td><td><p>") + "Carta-Tipo personalizado 6</p></td><td><p>".Length;
                    j = strPagesPrint.IndexOf("</p></td>", i);
                    printMono = strPagesPrint.Substring(i, j - i).Replace(" ", "");
                    counter.Mono += Convert.ToInt32(printMono);
                }
                catch { }

                if (strFacesPrint != "")
                {
                    i = strFacesPrint.IndexOf("Carta-Papel comum</p></td><td><p>") + "Carta-Papel comum</p></td><td><p>".Length;
                    j = strFacesPrint.IndexOf("</p></td>", i);
                    printMono = strFacesPrint.Substring(i, j - i).Replace(" ", "");
                    counter.Color = Convert.ToInt32(printMono);

                    try
                    {
                        i = strFacesPrint.IndexOf("Carta-Tipo personalizado 6</p></td><td><p>") + "Carta-Tipo personalizado 6</p></td><td><p>".Length;
                        j = strFacesPrint.IndexOf("</p></td>", i);
                        printMono = strFacesPrint.Substring(i, j - i).Replace(" ", "");
                        counter.Color += Convert.ToInt32(printMono);
                    }
                    catch { }

                    counter.Total = counter.Mono + counter.Color;
                }
                else
                {
                    counter.Total = counter.Mono;
                }

                if (counter.Total > 0) countersList.Add(counter);
            }
            catch { }

            //
            // DUPLEX
            //
            try
            {
                // The duplex step searches a lowercased copy of the whole page, so label
                // capitalisation does not matter. The value is then sliced from the original html
                // at the same indices.
                i = html.ToLower().IndexOf("contagem folhas de m");
                // The sheet row is searched only after the sheet count heading, so the value taken
                // is the one under that heading.
                i = html.ToLower().IndexOf("ginas usadas", i);
                // 16 is the length of "</p></td><td><p>", so i lands on the first character of the
                // value cell.
                i = html.ToLower().IndexOf("</p></td><td><p>", i) + 16;
                j = html.ToLower().IndexOf("</p></td>", i);
                int printedSheet = Convert.ToInt32(html.Substring(i, j - i).Replace(" ", ""));

                // The side count is searched from the start of the page, with no heading first. It
                // is therefore the first "lados selecionados" row, the same row the net value at
                // the top of this method reads.
                i = html.ToLower().IndexOf("lados selecionados");
                i = html.ToLower().IndexOf("</p></td><td><p>", i) + 16;
                j = html.ToLower().IndexOf("</p></td>", i);
                int printedFace = Convert.ToInt32(html.Substring(i, j - i).Replace(" ", ""));

                // If each sheet carries one or two sides, then sides minus sheets is the number of
                // two-sided sheets, and doubling that gives the sides printed on them.
                if (printedFace > printedSheet)
                {
                    counter = new Counter(CounterType.Sheet);
                    // Example: 1500 sides over 1000 sheets give (1500 - 1000) * 2 = 1000, which
                    // counts the 500 two-sided sheets once per side.
                    counter.Total = (printedFace - printedSheet) * 2;
                    if (counter.Total > 0) countersList.Add(counter);
                }
                else
                {
                    // This exception is caught by the catch that follows it. Equal counts, or
                    // fewer sides than sheets, therefore just leave the Sheet counter out.
                    throw new Exception("Valores inválidos para calculo de contador duplex.");
                }
            }
            catch { }

            //
            // SCANS
            //
            string usingScan = "uso de digitaliza";
            // ADF Scan.
            getCounterInHtmlWhere(html, usingScan, "pia", CounterType.ADFScan, false, false, countersList);
            // Fax Scan.
            getCounterInHtmlWhere(html, usingScan, "fax", CounterType.FaxScan, false, false, countersList);
            // Network Scan.
            getCounterInHtmlWhere(html, usingScan, "rede", CounterType.NetworkScan, false, false, countersList);
            // USB Flash Scan.
            getCounterInHtmlWhere(html, usingScan, "usb direta", CounterType.NetworkScan, false, false, countersList);
            // Host Scan.
            getCounterInHtmlWhere(html, usingScan, "local", CounterType.NetworkScan, false, false, countersList);

            // Counters appear in the order they were read. This is a new list, unlike the fallback
            // path, which returns the device's own list.
            return countersList;
        }

        /// <summary>
        /// Parses the English page with the same steps as the Portuguese parser, but with no
        /// fallback. If the table anchor or its end tag is missing, the IndexOf or Substring call
        /// throws ArgumentOutOfRangeException out of this method and through LoadCountersList,
        /// leaving CountersList unchanged.
        /// </summary>
        private List<Counter> GetCountersListHtmlParserInEnglish(string html)
        {
            List<Counter> countersList = new List<Counter>();

            // The anchor includes the bold tags and the opening of the value cell, so it has to
            // match the page's markup exactly, not just the words.
            int i = html.IndexOf("<b>Media Side Count</b></p></td><td><p>");
            int j = html.ToLower().IndexOf("</table>", i);

            string htmlPart = html.Substring(i, j - i);

            Counter counter = new Counter();

            //
            // NetValue
            //
            try
            {
                // A failed net value here only skips the NetValoresLiquidos counter. In the same
                // case, the Portuguese parser falls back entirely.
                i = htmlPart.IndexOf("Picked Sides</p></td><td><p>") + "Picked Sides</p></td><td><p>".Length;
                j = htmlPart.IndexOf("</p></td>", i);
                string pagesNetValue = htmlPart.Substring(i, j - i).Replace(" ", "").Replace(">", "");

                counter = new Counter(CounterType.NetValoresLiquidos);
                counter.Total = Convert.ToInt32(pagesNetValue);
                if (counter.Total > 0) countersList.Add(counter);
            }
            catch { }

            //
            // PRINTS
            //
            try
            {
                i = htmlPart.IndexOf("<b>Print</b></p></td><td><p>");
                // Same 60-character cut as in the Portuguese parser: the 21-character Total label
                // plus 39 characters for the value and its closing tags.
                j = htmlPart.IndexOf("Total</p></td><td><p>", i) + 60;

                string htmlSubPart = htmlPart.Substring(i, j - i);

                // The mono row's label here is plain "Mono", so the full label can be searched for
                // and skipped directly.
                i = htmlSubPart.IndexOf("Mono</p></td><td><p>") + "Mono</p></td><td><p>".Length;
                j = htmlSubPart.IndexOf("</p></td>", i);
                string printMono = htmlSubPart.Substring(i, j - i).Replace(" ", "").Replace(">", "");

                i = htmlSubPart.IndexOf("Total</p></td><td><p>") + "Total</p></td><td><p>".Length;
                j = htmlSubPart.IndexOf("</p></td>", i);
                string printTotal = htmlSubPart.Substring(i, j - i).Replace(" ", "");

                counter = new Counter(CounterType.PrinterPage);
                counter.Total = Convert.ToInt32(printTotal);
                counter.Mono = Convert.ToInt32(printMono);
                // As in the other parsers, colour is derived: for example, a total of 900 and a
                // mono count of 600 give a colour count of 300.
                counter.Color = counter.Total - counter.Mono;
                if (counter.Total > 0) countersList.Add(counter);
            }
            catch { }

            //
            // FAXES
            //
            try
            {
                i = htmlPart.IndexOf("<b>Fax</b></p></td><td><p>");
                j = htmlPart.IndexOf("Total</p></td><td><p>", i) + 60;

                string htmlSubPart = htmlPart.Substring(i, j - i);

                i = htmlSubPart.IndexOf("Mono</p></td><td><p>") + "Mono</p></td><td><p>".Length;
                j = htmlSubPart.IndexOf("</p></td>", i);
                string faxMono = htmlSubPart.Substring(i, j - i).Replace(" ", "").Replace(">", "");

                i = htmlSubPart.IndexOf("Total</p></td><td><p>") + "Total</p></td><td><p>".Length;
                j = htmlSubPart.IndexOf("</p></td>", i);
                string faxTotal = htmlSubPart.Substring(i, j - i).Replace(" ", "");

                counter = new Counter(CounterType.FaxPage);
                counter.Total = Convert.ToInt32(faxTotal);
                counter.Mono = Convert.ToInt32(faxMono);
                counter.Color = counter.Total - counter.Mono;
                if (counter.Total > 0) countersList.Add(counter);
            }
            catch { }

            //
            // COPYS
            //
            try
            {
                i = htmlPart.IndexOf("<b>Copy</b></p></td><td><p>");
                j = htmlPart.IndexOf("Total</p></td><td><p>", i) + 60;

                string htmlSubPart = htmlPart.Substring(i, j - i);

                i = htmlSubPart.IndexOf("Mono</p></td><td><p>") + "Mono</p></td><td><p>".Length;
                j = htmlSubPart.IndexOf("</p></td>", i);
                string copyMono = htmlSubPart.Substring(i, j - i).Replace(" ", "").Replace(">", "");

                i = htmlSubPart.IndexOf("Total</p></td><td><p>") + "Total</p></td><td><p>".Length;
                j = htmlSubPart.IndexOf("</p></td>", i);
                string copyTotal = htmlSubPart.Substring(i, j - i).Replace(" ", "");

                counter = new Counter(CounterType.CopyPage);
                counter.Total = Convert.ToInt32(copyTotal);
                counter.Mono = Convert.ToInt32(copyMono);
                counter.Color = counter.Total - counter.Mono;
                if (counter.Total > 0) countersList.Add(counter);
            }
            catch { }

            //
            // CountersA3
            //
            string strPagesPrint = "";
            string strFacesPrint = "";
            try
            {
                // The English side tables start at "Mono Sides Printed" and "Color Sides Printed".
                // As elsewhere, each ends at the first "Total" after it.
                i = htmlPart.IndexOf("Mono Sides Printed</b></p></td><td><p>");
                j = htmlPart.IndexOf("Total", i);
                strPagesPrint = htmlPart.Substring(i, j - i);

                try
                {
                    i = htmlPart.IndexOf("Color Sides Printed</b></p></td><td><p>");
                    j = htmlPart.IndexOf("Total", i);
                    strFacesPrint = htmlPart.Substring(i, j - i);
                }
                catch { }
            }
            catch
            {
                // As in the Portuguese parser, this skips the size, duplex and scan steps.
                return countersList; // Não contabilizou, sem os A3 e A4.
            }

            //
            // PRINTS A3
            //
            try
            {
                // The English size steps read "Plain Paper" and "Custom Type" rows. For A3 that is
                // plain paper plus custom types 6 and 2, on each side.
                i = strPagesPrint.IndexOf("A3-Plain Paper</p></td><td><p>") + "A3-Plain Paper</p></td><td><p>".Length;
                j = strPagesPrint.IndexOf("</p></td>", i);
                string printMono = strPagesPrint.Substring(i, j - i).Replace(" ", "");

                counter = new Counter(CounterType.PrinterA3);
                counter.Mono = Convert.ToInt32(printMono);

                try
                {
                    i = strPagesPrint.IndexOf("A3-Custom Type 6</p></td><td><p>") + "A3-Custom Type 6</p></td><td><p>".Length;
                    j = strPagesPrint.IndexOf("</p></td>", i);
                    printMono = strPagesPrint.Substring(i, j - i).Replace(" ", "");
                    counter.Mono += Convert.ToInt32(printMono);
                }
                catch { }

                try
                {
                    i = strPagesPrint.IndexOf("A3-Custom Type 2</p></td><td><p>") + "A3-Custom Type 2</p></td><td><p>".Length;
                    j = strPagesPrint.IndexOf("</p></td>", i);
                    printMono = strPagesPrint.Substring(i, j - i).Replace(" ", "");
                    counter.Mono += Convert.ToInt32(printMono);
                }
                catch { }

                if (strFacesPrint != "")
                {
                    i = strFacesPrint.IndexOf("A3-Plain Paper</p></td><td><p>") + "A3-Plain Paper</p></td><td><p>".Length;
                    j = strFacesPrint.IndexOf("</p></td>", i);
                    printMono = strFacesPrint.Substring(i, j - i).Replace(" ", "");
                    counter.Color = Convert.ToInt32(printMono);

                    try
                    {
                        i = strFacesPrint.IndexOf("A3-Custom Type 6</p></td><td><p>") + "A3-Custom Type 6</p></td><td><p>".Length;
                        j = strFacesPrint.IndexOf("</p></td>", i);
                        printMono = strFacesPrint.Substring(i, j - i).Replace(" ", "");
                        counter.Color += Convert.ToInt32(printMono);
                    }
                    catch { }

                    try
                    {
                        i = strFacesPrint.IndexOf("A3-Custom Type 2</p></td><td><p>") + "A3-Custom Type 2</p></td><td><p>".Length;
                        j = strFacesPrint.IndexOf("</p></td>", i);
                        printMono = strFacesPrint.Substring(i, j - i).Replace(" ", "");
                        counter.Color += Convert.ToInt32(printMono);
                    }
                    catch { }

                    counter.Total = counter.Mono + counter.Color;
                }
                else
                {
                    counter.Total = counter.Mono;
                }

                if (counter.Total > 0) countersList.Add(counter);
            }
            catch { }


            //
            // PRINTS A4
            //
            try
            {
                // A4 here sums plain paper, custom types 6 and 2, and "Card Stock", on each side.
                i = strPagesPrint.IndexOf("A4-Plain Paper</p></td><td><p>") + "A4-Plain Paper</p></td><td><p>".Length;
                j = strPagesPrint.IndexOf("</p></td>", i);
                string printMono = strPagesPrint.Substring(i, j - i).Replace(" ", "");

                counter = new Counter(CounterType.PrinterA4);
                counter.Mono = Convert.ToInt32(printMono);

                try
                {
                    i = strPagesPrint.IndexOf("A4-Custom Type 6</p></td><td><p>") + "A4-Custom Type 6</p></td><td><p>".Length;
                    j = strPagesPrint.IndexOf("</p></td>", i);
                    printMono = strPagesPrint.Substring(i, j - i).Replace(" ", "");
                    counter.Mono += Convert.ToInt32(printMono);
                }
                catch { }

                try
                {
                    i = strPagesPrint.IndexOf("A4-Custom Type 2</p></td><td><p>") + "A4-Custom Type 2</p></td><td><p>".Length;
                    j = strPagesPrint.IndexOf("</p></td>", i);
                    printMono = strPagesPrint.Substring(i, j - i).Replace(" ", "");
                    counter.Mono += Convert.ToInt32(printMono);
                }
                catch { }

                try
                {
                    i = strPagesPrint.IndexOf("A4-Card Stock</p></td><td><p>") + "A4-Card Stock</p></td><td><p>".Length;
                    j = strPagesPrint.IndexOf("</p></td>", i);
                    printMono = strPagesPrint.Substring(i, j - i).Replace(" ", "");
                    counter.Mono += Convert.ToInt32(printMono);
                }
                catch { }

                if (strFacesPrint != "")
                {
                    i = strFacesPrint.IndexOf("A4-Plain Paper</p></td><td><p>") + "A4-Plain Paper</p></td><td><p>".Length;
                    j = strFacesPrint.IndexOf("</p></td>", i);
                    printMono = strFacesPrint.Substring(i, j - i).Replace(" ", "");
                    counter.Color = Convert.ToInt32(printMono);

                    try
                    {
                        i = strFacesPrint.IndexOf("A4-Custom Type 6</p></td><td><p>") + "A4-Custom Type 6</p></td><td><p>".Length;
                        j = strFacesPrint.IndexOf("</p></td>", i);
                        printMono = strFacesPrint.Substring(i, j - i).Replace(" ", "");
                        counter.Color += Convert.ToInt32(printMono);
                    }
                    catch { }

                    try
                    {
                        i = strFacesPrint.IndexOf("A4-Custom Type 2</p></td><td><p>") + "A4-Custom Type 2</p></td><td><p>".Length;
                        j = strFacesPrint.IndexOf("</p></td>", i);
                        printMono = strFacesPrint.Substring(i, j - i).Replace(" ", "");
                        counter.Color += Convert.ToInt32(printMono);
                    }
                    catch { }

                    try
                    {
                        i = strFacesPrint.IndexOf("A4-Card Stock</p></td><td><p>") + "A4-Card Stock</p></td><td><p>".Length;
                        j = strFacesPrint.IndexOf("</p></td>", i);
                        printMono = strFacesPrint.Substring(i, j - i).Replace(" ", "");
                        counter.Color += Convert.ToInt32(printMono);
                    }
                    catch { }

                    counter.Total = counter.Mono + counter.Color;
                }
                else
                {
                    counter.Total = counter.Mono;
                }

                if (counter.Total > 0) countersList.Add(counter);
            }
            catch { }

            //
            // PRINTS A5
            //
            try
            {
                // For A5, the mono side adds only custom type 6, while the colour side adds custom
                // types 6 and 2.
                i = strPagesPrint.IndexOf("A5-Plain Paper</p></td><td><p>") + "A5-Plain Paper</p></td><td><p>".Length;
                j = strPagesPrint.IndexOf("</p></td>", i);
                string printMono = strPagesPrint.Substring(i, j - i).Replace(" ", "");

                counter = new Counter(CounterType.PrinterA5);
                counter.Mono = Convert.ToInt32(printMono);

                try
                {
                    i = strPagesPrint.IndexOf("A5-Custom Type 6</p></td><td><p>") + "A5-Custom Type 6</p></td><td><p>".Length;
                    j = strPagesPrint.IndexOf("</p></td>", i);
                    printMono = strPagesPrint.Substring(i, j - i).Replace(" ", "");
                    counter.Mono += Convert.ToInt32(printMono);
                }
                catch { }

                if (strFacesPrint != "")
                {
                    i = strFacesPrint.IndexOf("A5-Plain Paper</p></td><td><p>") + "A5-Plain Paper</p></td><td><p>".Length;
                    j = strFacesPrint.IndexOf("</p></td>", i);
                    printMono = strFacesPrint.Substring(i, j - i).Replace(" ", "");
                    counter.Color = Convert.ToInt32(printMono);

                    try
                    {
                        i = strFacesPrint.IndexOf("A5-Custom Type 6</p></td><td><p>") + "A5-Custom Type 6</p></td><td><p>".Length;
                        j = strFacesPrint.IndexOf("</p></td>", i);
                        printMono = strFacesPrint.Substring(i, j - i).Replace(" ", "");
                        counter.Color += Convert.ToInt32(printMono);
                    }
                    catch { }

                    try
                    {
                        i = strFacesPrint.IndexOf("A5-Custom Type 2</p></td><td><p>") + "A5-Custom Type 2</p></td><td><p>".Length;
                        j = strFacesPrint.IndexOf("</p></td>", i);
                        printMono = strFacesPrint.Substring(i, j - i).Replace(" ", "");
                        counter.Color += Convert.ToInt32(printMono);
                    }
                    catch { }

                    counter.Total = counter.Mono + counter.Color;
                }
                else
                {
                    counter.Total = counter.Mono;
                }

                if (counter.Total > 0) countersList.Add(counter);
            }
            catch { }

            //
            // PRINTS LEGAL
            //
            try
            {
                // Legal, Executive and Letter each add plain paper and custom type 6, on both
                // sides.
                i = strPagesPrint.IndexOf("Legal-Plain Paper</p></td><td><p>") + "Legal-Plain Paper</p></td><td><p>".Length;
                j = strPagesPrint.IndexOf("</p></td>", i);
                string printMono = strPagesPrint.Substring(i, j - i).Replace(" ", "");

                counter = new Counter(CounterType.PrinterLegal);
                counter.Mono = Convert.ToInt32(printMono);

                try
                {
                    i = strPagesPrint.IndexOf("Legal-Custom Type 6</p></td><td><p>") + "Legal-Custom Type 6</p></td><td><p>".Length;
                    j = strPagesPrint.IndexOf("</p></td>", i);
                    printMono = strPagesPrint.Substring(i, j - i).Replace(" ", "");
                    counter.Mono += Convert.ToInt32(printMono);
                }
                catch { }

                if (strFacesPrint != "")
                {
                    i = strFacesPrint.IndexOf("Legal-Plain Paper</p></td><td><p>") + "Legal-Plain Paper</p></td><td><p>".Length;
                    j = strFacesPrint.IndexOf("</p></td>", i);
                    printMono = strFacesPrint.Substring(i, j - i).Replace(" ", "");
                    counter.Color = Convert.ToInt32(printMono);

                    try
                    {
                        i = strFacesPrint.IndexOf("Legal-Custom Type 6</p></td><td><p>") + "Legal-Custom Type 6</p></td><td><p>".Length;
                        j = strFacesPrint.IndexOf("</p></td>", i);
                        printMono = strFacesPrint.Substring(i, j - i).Replace(" ", "");
                        counter.Color += Convert.ToInt32(printMono);
                    }
                    catch { }

                    counter.Total = counter.Mono + counter.Color;
                }
                else
                {
                    counter.Total = counter.Mono;
                }

                if (counter.Total > 0) countersList.Add(counter);
            }
            catch { }

            //
            // PRINTS EXECUTIVE
            //
            try
            {
                i = strPagesPrint.IndexOf("Executive-Plain Paper</p></td><td><p>") + "Executive-Plain Paper</p></td><td><p>".Length;
                j = strPagesPrint.IndexOf("</p></td>", i);
                string printMono = strPagesPrint.Substring(i, j - i).Replace(" ", "");

                counter = new Counter(CounterType.PrinterExecutive);
                counter.Mono = Convert.ToInt32(printMono);

                try
                {
                    i = strPagesPrint.IndexOf("Executive-Custom Type 6</p></td><td><p>") + "Executive-Custom Type 6</p></td><td><p>".Length;
                    j = strPagesPrint.IndexOf("</p></td>", i);
                    printMono = strPagesPrint.Substring(i, j - i).Replace(" ", "");
                    counter.Mono += Convert.ToInt32(printMono);
                }
                catch { }

                if (strFacesPrint != "")
                {
                    i = strFacesPrint.IndexOf("Executive-Plain Paper</p></td><td><p>") + "Executive-Plain Paper</p></td><td><p>".Length;
                    j = strFacesPrint.IndexOf("</p></td>", i);
                    printMono = strFacesPrint.Substring(i, j - i).Replace(" ", "");
                    counter.Color = Convert.ToInt32(printMono);

                    try
                    {
                        i = strFacesPrint.IndexOf("Executive-Custom Type 6</p></td><td><p>") + "Executive-Custom Type 6</p></td><td><p>".Length;
                        j = strFacesPrint.IndexOf("</p></td>", i);
                        printMono = strFacesPrint.Substring(i, j - i).Replace(" ", "");
                        counter.Color += Convert.ToInt32(printMono);
                    }
                    catch { }

                    counter.Total = counter.Mono + counter.Color;
                }
                else
                {
                    counter.Total = counter.Mono;
                }

                if (counter.Total > 0) countersList.Add(counter);
            }
            catch { }

            //
            // PRINTS LETTER
            //
            try
            {
                i = strPagesPrint.IndexOf("Letter-Plain Paper</p></td><td><p>") + "Letter-Plain Paper</p></td><td><p>".Length;
                j = strPagesPrint.IndexOf("</p></td>", i);
                string printMono = strPagesPrint.Substring(i, j - i).Replace(" ", "");

                counter = new Counter(CounterType.PrinterLetter);
                counter.Mono = Convert.ToInt32(printMono);

                try
                {
                    i = strPagesPrint.IndexOf("Letter-Custom Type 6</p></td><td><p>") + "Letter-Custom Type 6</p></td><td><p>".Length;
                    j = strPagesPrint.IndexOf("</p></td>", i);
                    printMono = strPagesPrint.Substring(i, j - i).Replace(" ", "");
                    counter.Mono += Convert.ToInt32(printMono);
                }
                catch { }

                if (strFacesPrint != "")
                {
                    i = strFacesPrint.IndexOf("Letter-Plain Paper</p></td><td><p>") + "Letter-Plain Paper</p></td><td><p>".Length;
                    j = strFacesPrint.IndexOf("</p></td>", i);
                    printMono = strFacesPrint.Substring(i, j - i).Replace(" ", "");
                    counter.Color = Convert.ToInt32(printMono);

                    try
                    {
                        i = strFacesPrint.IndexOf("Letter-Custom Type 6</p></td><td><p>") + "Letter-Custom Type 6</p></td><td><p>".Length;
                        j = strFacesPrint.IndexOf("</p></td>", i);
                        printMono = strFacesPrint.Substring(i, j - i).Replace(" ", "");
                        counter.Color += Convert.ToInt32(printMono);
                    }
                    catch { }

                    counter.Total = counter.Mono + counter.Color;
                }
                else
                {
                    counter.Total = counter.Mono;
                }

                if (counter.Total > 0) countersList.Add(counter);
            }
            catch { }

            //
            // DUPLEX
            //
            try
            {
                // The English duplex step reads "picked sheets" under the sheet count heading and
                // "picked sides" from the start of the page, then applies the same doubling rule.
                i = html.ToLower().IndexOf("media sheet count");
                i = html.ToLower().IndexOf("picked sheets", i);
                i = html.ToLower().IndexOf("</p></td><td><p>", i) + 16;
                j = html.ToLower().IndexOf("</p></td>", i);
                int printedSheet = Convert.ToInt32(html.Substring(i, j - i).Replace(" ", ""));

                i = html.ToLower().IndexOf("picked sides");
                i = html.ToLower().IndexOf("</p></td><td><p>", i) + 16;
                j = html.ToLower().IndexOf("</p></td>", i);
                int printedFace = Convert.ToInt32(html.Substring(i, j - i).Replace(" ", ""));

                if (printedFace > printedSheet)
                {
                    counter = new Counter(CounterType.Sheet);
                    // Example: 800 picked sides over 700 picked sheets give (800 - 700) * 2 = 200.
                    counter.Total = (printedFace - printedSheet) * 2;
                    if (counter.Total > 0) countersList.Add(counter);
                }
                else
                {
                    // Caught just below, so the only effect is that no Sheet counter is added.
                    throw new Exception("Valores inválidos para calculo de contador duplex.");
                }
            }
            catch { }

            //
            // SCANS
            //

            // Network Scan.
            try
            {
                // The English page gives a single scan counter: the first "network" row after the
                // scan usage heading, stored as ScanPage with only a total.
                i = html.ToLower().IndexOf("scan usage");
                i = html.ToLower().IndexOf("network", i);
                i = html.ToLower().IndexOf("</p></td><td><p>", i) + 16;
                j = html.ToLower().IndexOf("</p></td>", i);
                // copyTotal holds the scan count read from that row.
                string copyTotal = html.Substring(i, j - i).Replace(" ", "");

                counter = new Counter(CounterType.ScanPage);
                counter.Total = Convert.ToInt32(copyTotal);
                if (counter.Total > 0) countersList.Add(counter);
            }
            catch { }

            // No fallback exists on this path, so this list becomes CountersList even when it is
            // empty.
            return countersList;
        }

        /// <summary>
        /// Parses the Spanish page. It has the same structure as the English parser and likewise no
        /// fallback. The table starts at a label ending in "mputo de caras del papel", matched
        /// without its first letters.
        /// </summary>
        private List<Counter> GetCountersListHtmlParserInEspanol(string html)
        {
            List<Counter> countersList = new List<Counter>();

            int i = html.IndexOf("mputo de caras del papel</b></p></td><td><p>");
            int j = html.ToLower().IndexOf("</table>", i);

            string htmlPart = html.Substring(i, j - i);

            Counter counter = new Counter();

            try
            {
                // The net value comes from the "Caras cargadas" row, the same row the duplex step
                // later reads as the side count.
                i = htmlPart.IndexOf("Caras cargadas</p></td><td><p>") + "Caras cargadas</p></td><td><p>".Length;
                j = htmlPart.IndexOf("</p></td>", i);
                string printMono = htmlPart.Substring(i, j - i).Replace(" ", "").Replace(">", "");

                //
                // Net Value
                //
                counter = new Counter(CounterType.NetValoresLiquidos);
                counter.Total = Convert.ToInt32(printMono);
                if (counter.Total > 0) countersList.Add(counter);
            }
            catch { }

            //
            // PRINTS
            //
            try
            {
                // Print, fax and copy sections are anchored on "Impresas", "Fax" and "Copia", and
                // each reads a plain "Mono" row.
                i = htmlPart.IndexOf("<b>Impresas</b></p></td><td><p>");
                j = htmlPart.IndexOf("Total</p></td><td><p>", i) + 60;
                string htmlSubPart = htmlPart.Substring(i, j - i);

                i = htmlSubPart.IndexOf("Mono</p></td><td><p>") + "Mono</p></td><td><p>".Length;
                j = htmlSubPart.IndexOf("</p></td>", i);
                string printMono = htmlSubPart.Substring(i, j - i).Replace(" ", "").Replace(">", "");

                i = htmlSubPart.IndexOf("Total</p></td><td><p>") + "Total</p></td><td><p>".Length;
                j = htmlSubPart.IndexOf("</p></td>", i);
                string printTotal = htmlSubPart.Substring(i, j - i).Replace(" ", "");

                //
                // Printer Page
                //
                counter = new Counter(CounterType.PrinterPage);
                counter.Total = Convert.ToInt32(printTotal);
                counter.Mono = Convert.ToInt32(printMono);
                // Colour is again total minus mono, and it is not checked against zero before the
                // total test below.
                counter.Color = counter.Total - counter.Mono;
                if (counter.Total > 0) countersList.Add(counter);
            }
            catch { }

            //
            // FAXES
            //
            try
            {
                i = htmlPart.IndexOf("<b>Fax</b></p></td><td><p>");
                j = htmlPart.IndexOf("Total</p></td><td><p>", i) + 60;
                string htmlSubPart = htmlPart.Substring(i, j - i);

                i = htmlSubPart.IndexOf("Mono</p></td><td><p>") + "Mono</p></td><td><p>".Length;
                j = htmlSubPart.IndexOf("</p></td>", i);
                string faxMono = htmlSubPart.Substring(i, j - i).Replace(" ", "").Replace(">", "");

                i = htmlSubPart.IndexOf("Total</p></td><td><p>") + "Total</p></td><td><p>".Length;
                j = htmlSubPart.IndexOf("</p></td>", i);
                string faxTotal = htmlSubPart.Substring(i, j - i).Replace(" ", "");

                //
                // Fax Page
                //
                counter = new Counter(CounterType.FaxPage);
                counter.Total = Convert.ToInt32(faxTotal);
                counter.Mono = Convert.ToInt32(faxMono);
                counter.Color = counter.Total - counter.Mono;
                if (counter.Total > 0) countersList.Add(counter);
            }
            catch { }

            //
            // COPYS
            //
            try
            {
                i = htmlPart.IndexOf("<b>Copia</b></p></td><td><p>");
                j = htmlPart.IndexOf("Total</p></td><td><p>", i) + 60;
                string htmlSubPart = htmlPart.Substring(i, j - i);

                i = htmlSubPart.IndexOf("Mono</p></td><td><p>") + "Mono</p></td><td><p>".Length;
                j = htmlSubPart.IndexOf("</p></td>", i);
                string copyMono = htmlSubPart.Substring(i, j - i).Replace(" ", "").Replace(">", "");

                i = htmlSubPart.IndexOf("Total</p></td><td><p>") + "Total</p></td><td><p>".Length;
                j = htmlSubPart.IndexOf("</p></td>", i);
                string copyTotal = htmlSubPart.Substring(i, j - i).Replace(" ", "");

                //
                // Copy Page
                //
                counter = new Counter(CounterType.CopyPage);
                counter.Total = Convert.ToInt32(copyTotal);
                counter.Mono = Convert.ToInt32(copyMono);
                counter.Color = counter.Total - counter.Mono;
                if (counter.Total > 0) countersList.Add(counter);
            }
            catch { }

            //
            // CountersA3
            //
            string strPagesPrint = "";
            string strFacesPrint = "";
            try
            {
                // The Spanish side tables are "Caras impresas en negro" and "Caras impresas en
                // color", each ending at the first "Total" after it.
                i = htmlPart.IndexOf("Caras impresas en negro</b></p></td><td><p>");
                j = htmlPart.IndexOf("Total", i);
                strPagesPrint = htmlPart.Substring(i, j - i);

                try
                {
                    i = htmlPart.IndexOf("Caras impresas en color</b></p></td><td><p>");
                    j = htmlPart.IndexOf("Total", i);
                    strFacesPrint = htmlPart.Substring(i, j - i);
                }
                catch { }
            }
            catch
            {
                // As in the other parsers, this skips the size, duplex and scan steps.
                return countersList; // Não contabilizou, sem os A3 e A4.
            }

            //
            // PRINTS A3
            //
            try
            {
                // Spanish rows use "Papel normal" for plain paper and "Tipo personalizado" for
                // custom types; A3 adds types 6 and 2 on each side.
                i = strPagesPrint.IndexOf("A3-Papel normal</p></td><td><p>") + "A3-Papel normal</p></td><td><p>".Length;
                j = strPagesPrint.IndexOf("</p></td>", i);
                string printMono = strPagesPrint.Substring(i, j - i).Replace(" ", "");

                //
                // Printer A3
                //
                counter = new Counter(CounterType.PrinterA3);
                counter.Mono = Convert.ToInt32(printMono);

                try
                {
                    i = strPagesPrint.IndexOf("A3-Tipo personalizado 6</p></td><td><p>") + "A3-Tipo personalizado 6</p></td><td><p>".Length;
                    j = strPagesPrint.IndexOf("</p></td>", i);
                    printMono = strPagesPrint.Substring(i, j - i).Replace(" ", "");
                    counter.Mono += Convert.ToInt32(printMono);
                }
                catch { }

                try
                {
                    i = strPagesPrint.IndexOf("A3-Tipo personalizado 2</p></td><td><p>") + "A3-Tipo personalizado 2</p></td><td><p>".Length;
                    j = strPagesPrint.IndexOf("</p></td>", i);
                    printMono = strPagesPrint.Substring(i, j - i).Replace(" ", "");
                    counter.Mono += Convert.ToInt32(printMono);
                }
                catch { }

                if (strFacesPrint != "")
                {
                    i = strFacesPrint.IndexOf("A3-Papel normal</p></td><td><p>") + "A3-Papel normal</p></td><td><p>".Length;
                    j = strFacesPrint.IndexOf("</p></td>", i);
                    printMono = strFacesPrint.Substring(i, j - i).Replace(" ", "");
                    counter.Color = Convert.ToInt32(printMono);

                    try
                    {
                        i = strFacesPrint.IndexOf("A3-Tipo personalizado 6</p></td><td><p>") + "A3-Tipo personalizado 6</p></td><td><p>".Length;
                        j = strFacesPrint.IndexOf("</p></td>", i);
                        printMono = strFacesPrint.Substring(i, j - i).Replace(" ", "");
                        counter.Color += Convert.ToInt32(printMono);
                    }
                    catch { }

                    try
                    {
                        i = strFacesPrint.IndexOf("A3-Tipo personalizado 2</p></td><td><p>") + "A3-Tipo personalizado 2</p></td><td><p>".Length;
                        j = strFacesPrint.IndexOf("</p></td>", i);
                        printMono = strFacesPrint.Substring(i, j - i).Replace(" ", "");
                        counter.Color += Convert.ToInt32(printMono);
                    }
                    catch { }

                    counter.Total = counter.Mono + counter.Color;
                }
                else
                {
                    counter.Total = counter.Mono;
                }

                if (counter.Total > 0) countersList.Add(counter);
            }
            catch { }

            //
            // PRINTS A4
            //
            try
            {
                i = strPagesPrint.IndexOf("A4-Papel normal</p></td><td><p>") + "A4-Papel normal</p></td><td><p>".Length;
                j = strPagesPrint.IndexOf("</p></td>", i);
                string printMono = strPagesPrint.Substring(i, j - i).Replace(" ", "");

                //
                // Printer A4
                //
                counter = new Counter(CounterType.PrinterA4);
                counter.Mono = Convert.ToInt32(printMono);

                try
                {
                    i = strPagesPrint.IndexOf("A4-Tipo personalizado 6</p></td><td><p>") + "A4-Tipo personalizado 6</p></td><td><p>".Length;
                    j = strPagesPrint.IndexOf("</p></td>", i);
                    printMono = strPagesPrint.Substring(i, j - i).Replace(" ", "");
                    counter.Mono += Convert.ToInt32(printMono);
                }
                catch { }

                try
                {
                    i = strPagesPrint.IndexOf("A4-Tipo personalizado 2</p></td><td><p>") + "A4-Tipo personalizado 2</p></td><td><p>".Length;
                    j = strPagesPrint.IndexOf("</p></td>", i);
                    printMono = strPagesPrint.Substring(i, j - i).Replace(" ", "");
                    counter.Mono += Convert.ToInt32(printMono);
                }
                catch { }

                try
                {
                    // "Cartulina" is the A4 card row, summed on both sides.
                    i = strPagesPrint.IndexOf("A4-Cartulina</p></td><td><p>") + "A4-Cartulina</p></td><td><p>".Length;
                    j = strPagesPrint.IndexOf("</p></td>", i);
                    printMono = strPagesPrint.Substring(i, j - i).Replace(" ", "");
                    counter.Mono += Convert.ToInt32(printMono);
                }
                catch { }

                if (strFacesPrint != "")
                {
                    i = strFacesPrint.IndexOf("A4-Papel normal</p></td><td><p>") + "A4-Papel normal</p></td><td><p>".Length;
                    j = strFacesPrint.IndexOf("</p></td>", i);
                    printMono = strFacesPrint.Substring(i, j - i).Replace(" ", "");
                    counter.Color = Convert.ToInt32(printMono);

                    try
                    {
                        i = strFacesPrint.IndexOf("A4-Tipo personalizado 6</p></td><td><p>") + "A4-Tipo personalizado 6</p></td><td><p>".Length;
                        j = strFacesPrint.IndexOf("</p></td>", i);
                        printMono = strFacesPrint.Substring(i, j - i).Replace(" ", "");
                        counter.Color += Convert.ToInt32(printMono);
                    }
                    catch { }

                    try
                    {
                        i = strFacesPrint.IndexOf("A4-Tipo personalizado 2</p></td><td><p>") + "A4-Tipo personalizado 2</p></td><td><p>".Length;
                        j = strFacesPrint.IndexOf("</p></td>", i);
                        printMono = strFacesPrint.Substring(i, j - i).Replace(" ", "");
                        counter.Color += Convert.ToInt32(printMono);
                    }
                    catch { }

                    try
                    {
                        i = strFacesPrint.IndexOf("A4-Cartulina</p></td><td><p>") + "A4-Cartulina</p></td><td><p>".Length;
                        j = strFacesPrint.IndexOf("</p></td>", i);
                        printMono = strFacesPrint.Substring(i, j - i).Replace(" ", "");
                        counter.Color += Convert.ToInt32(printMono);
                    }
                    catch { }

                    counter.Total = counter.Mono + counter.Color;
                }
                else
                {
                    counter.Total = counter.Mono;
                }

                if (counter.Total > 0) countersList.Add(counter);
            }
            catch { }

            //
            // PRINTS A5
            //
            try
            {
                // Unlike the English parser, the Spanish A5 step also adds custom types 6 and 2 on
                // the mono side.
                i = strPagesPrint.IndexOf("A5-Papel normal</p></td><td><p>") + "A5-Papel normal</p></td><td><p>".Length;
                j = strPagesPrint.IndexOf("</p></td>", i);
                string printMono = strPagesPrint.Substring(i, j - i).Replace(" ", "");

                //
                // Printer A5
                //
                counter = new Counter(CounterType.PrinterA5);
                counter.Mono = Convert.ToInt32(printMono);

                try
                {
                    i = strPagesPrint.IndexOf("A5-Tipo personalizado 6</p></td><td><p>") + "A5-Tipo personalizado 6</p></td><td><p>".Length;
                    j = strPagesPrint.IndexOf("</p></td>", i);
                    printMono = strPagesPrint.Substring(i, j - i).Replace(" ", "");
                    counter.Mono += Convert.ToInt32(printMono);
                }
                catch { }

                try
                {
                    i = strPagesPrint.IndexOf("A5-Tipo personalizado 2</p></td><td><p>") + "A5-Tipo personalizado 2</p></td><td><p>".Length;
                    j = strPagesPrint.IndexOf("</p></td>", i);
                    printMono = strPagesPrint.Substring(i, j - i).Replace(" ", "");
                    counter.Mono += Convert.ToInt32(printMono);
                }
                catch { }

                if (strFacesPrint != "")
                {
                    i = strFacesPrint.IndexOf("A5-Papel normal</p></td><td><p>") + "A5-Papel normal</p></td><td><p>".Length;
                    j = strFacesPrint.IndexOf("</p></td>", i);
                    printMono = strFacesPrint.Substring(i, j - i).Replace(" ", "");
                    counter.Color = Convert.ToInt32(printMono);

                    try
                    {
                        i = strFacesPrint.IndexOf("A5-Tipo personalizado 6</p></td><td><p>") + "A5-Tipo personalizado 6</p></td><td><p>".Length;
                        j = strFacesPrint.IndexOf("</p></td>", i);
                        printMono = strFacesPrint.Substring(i, j - i).Replace(" ", "");
                        counter.Color += Convert.ToInt32(printMono);
                    }
                    catch { }

                    try
                    {
                        i = strFacesPrint.IndexOf("A5-Tipo personalizado 2</p></td><td><p>") + "A5-Tipo personalizado 2</p></td><td><p>".Length;
                        j = strFacesPrint.IndexOf("</p></td>", i);
                        printMono = strFacesPrint.Substring(i, j - i).Replace(" ", "");
                        counter.Color += Convert.ToInt32(printMono);
                    }
                    catch { }

                    counter.Total = counter.Mono + counter.Color;
                }
                else
                {
                    counter.Total = counter.Mono;
                }

                if (counter.Total > 0) countersList.Add(counter);
            }
            catch { }

            //
            // PRINTS LEGAL
            //
            try
            {
                // Legal adds plain paper and custom type 6 on each side.
                i = strPagesPrint.IndexOf("Legal-Papel normal</p></td><td><p>") + "Legal-Papel normal</p></td><td><p>".Length;
                j = strPagesPrint.IndexOf("</p></td>", i);
                string printMono = strPagesPrint.Substring(i, j - i).Replace(" ", "");

                //
                // Printer Legal
                //
                counter = new Counter(CounterType.PrinterLegal);
                counter.Mono = Convert.ToInt32(printMono);

                try
                {
                    i = strPagesPrint.IndexOf("Legal-Tipo personalizado 6</p></td><td><p>") + "Legal-Tipo personalizado 6</p></td><td><p>".Length;
                    j = strPagesPrint.IndexOf("</p></td>", i);
                    printMono = strPagesPrint.Substring(i, j - i).Replace(" ", "");
                    counter.Mono += Convert.ToInt32(printMono);
                }
                catch { }

                if (strFacesPrint != "")
                {
                    i = strFacesPrint.IndexOf("Legal-Papel normal</p></td><td><p>") + "Legal-Papel normal</p></td><td><p>".Length;
                    j = strFacesPrint.IndexOf("</p></td>", i);
                    printMono = strFacesPrint.Substring(i, j - i).Replace(" ", "");
                    counter.Color = Convert.ToInt32(printMono);

                    try
                    {
                        i = strFacesPrint.IndexOf("Legal-Tipo personalizado 6</p></td><td><p>") + "Legal-Tipo personalizado 6</p></td><td><p>".Length;
                        j = strFacesPrint.IndexOf("</p></td>", i);
                        printMono = strFacesPrint.Substring(i, j - i).Replace(" ", "");
                        counter.Color += Convert.ToInt32(printMono);
                    }
                    catch { }

                    counter.Total = counter.Mono + counter.Color;
                }
                else
                {
                    counter.Total = counter.Mono;
                }

                if (counter.Total > 0) countersList.Add(counter);
            }
            catch { }

            //
            // PRINTS EXECUTIVE
            //
            try
            {
                // The "Ejecutivo" rows go into PrinterExecutive.
                i = strPagesPrint.IndexOf("Ejecutivo-Papel normal</p></td><td><p>") + "Ejecutivo-Papel normal</p></td><td><p>".Length;
                j = strPagesPrint.IndexOf("</p></td>", i);
                string printMono = strPagesPrint.Substring(i, j - i).Replace(" ", "");

                //
                // Printer Executive
                //
                counter = new Counter(CounterType.PrinterExecutive);
                counter.Mono = Convert.ToInt32(printMono);

                try
                {
                    i = strPagesPrint.IndexOf("Ejecutivo-Tipo personalizado 6</p></td><td><p>") + "Ejecutivo-Tipo personalizado 6</p></td><td><p>".Length;
                    j = strPagesPrint.IndexOf("</p></td>", i);
                    printMono = strPagesPrint.Substring(i, j - i).Replace(" ", "");
                    counter.Mono += Convert.ToInt32(printMono);
                }
                catch { }

                if (strFacesPrint != "")
                {
                    i = strFacesPrint.IndexOf("Ejecutivo-Papel normal</p></td><td><p>") + "Ejecutivo-Papel normal</p></td><td><p>".Length;
                    j = strFacesPrint.IndexOf("</p></td>", i);
                    printMono = strFacesPrint.Substring(i, j - i).Replace(" ", "");
                    counter.Color = Convert.ToInt32(printMono);

                    try
                    {
                        i = strFacesPrint.IndexOf("Ejecutivo-Tipo personalizado 6</p></td><td><p>") + "Ejecutivo-Tipo personalizado 6</p></td><td><p>".Length;
                        j = strFacesPrint.IndexOf("</p></td>", i);
                        printMono = strFacesPrint.Substring(i, j - i).Replace(" ", "");
                        counter.Color += Convert.ToInt32(printMono);
                    }
                    catch { }

                    counter.Total = counter.Mono + counter.Color;
                }
                else
                {
                    counter.Total = counter.Mono;
                }

                if (counter.Total > 0) countersList.Add(counter);
            }
            catch { }

            //
            // PRINTS CARTA
            //
            try
            {
                // The "Carta" rows go into PrinterLetter.
                i = strPagesPrint.IndexOf("Carta-Papel normal</p></td><td><p>") + "Carta-Papel normal</p></td><td><p>".Length;
                j = strPagesPrint.IndexOf("</p></td>", i);
                string printMono = strPagesPrint.Substring(i, j - i).Replace(" ", "");

                //
                // Printer Letter
                //
                counter = new Counter(CounterType.PrinterLetter);
                counter.Mono = Convert.ToInt32(printMono);

                try
                {
                    i = strPagesPrint.IndexOf("Carta-Tipo personalizado 6</p></td><td><p>") + "Carta-Tipo personalizado 6</p></td><td><p>".Length;
                    j = strPagesPrint.IndexOf("</p></td>", i);
                    printMono = strPagesPrint.Substring(i, j - i).Replace(" ", "");
                    counter.Mono += Convert.ToInt32(printMono);
                }
                catch { }

                if (strFacesPrint != "")
                {
                    i = strFacesPrint.IndexOf("Carta-Papel normal</p></td><td><p>") + "Carta-Papel normal</p></td><td><p>".Length;
                    j = strFacesPrint.IndexOf("</p></td>", i);
                    printMono = strFacesPrint.Substring(i, j - i).Replace(" ", "");
                    counter.Color = Convert.ToInt32(printMono);

                    try
                    {
                        i = strFacesPrint.IndexOf("Carta-Tipo personalizado 6</p></td><td><p>") + "Carta-Tipo personalizado 6</p></td><td><p>".Length;
                        j = strFacesPrint.IndexOf("</p></td>", i);
                        printMono = strFacesPrint.Substring(i, j - i).Replace(" ", "");
                        counter.Color += Convert.ToInt32(printMono);
                    }
                    catch { }

                    counter.Total = counter.Mono + counter.Color;
                }
                else
                {
                    counter.Total = counter.Mono;
                }

                if (counter.Total > 0) countersList.Add(counter);
            }
            catch { }

            //
            // DUPLEX
            //
            try
            {
                // The Spanish duplex step reads "hojas cargadas" under the sheet count heading and
                // "caras cargadas" from the start of the page.
                i = html.ToLower().IndexOf("mputo de hojas de papel");
                i = html.ToLower().IndexOf("hojas cargadas", i);
                i = html.ToLower().IndexOf("</p></td><td><p>", i) + 16;
                j = html.ToLower().IndexOf("</p></td>", i);
                int printedSheet = Convert.ToInt32(html.Substring(i, j - i).Replace(" ", ""));

                i = html.ToLower().IndexOf("caras cargadas");
                i = html.ToLower().IndexOf("</p></td><td><p>", i) + 16;
                j = html.ToLower().IndexOf("</p></td>", i);
                int printedFace = Convert.ToInt32(html.Substring(i, j - i).Replace(" ", ""));

                if (printedFace > printedSheet)
                {
                    counter = new Counter(CounterType.Sheet);
                    // Example: 2400 sides over 2000 sheets give (2400 - 2000) * 2 = 800.
                    counter.Total = (printedFace - printedSheet) * 2;
                    if (counter.Total > 0) countersList.Add(counter);
                }
                else
                {
                    // Caught at once by the catch that follows, so equal counts, or fewer sides
                    // than sheets, leave out the Sheet counter.
                    throw new Exception("Valores inválidos para calculo de contador duplex.");
                }
            }
            catch { }

            //
            // SCANS
            //

            // Network Scan.
            try
            {
                // The search runs on a lowercased copy, so the first occurrence of the letters
                // "red" after the scan usage heading marks the row that is read.
                i = html.ToLower().IndexOf("uso de esc");
                i = html.ToLower().IndexOf("red", i);
                i = html.ToLower().IndexOf("</p></td><td><p>", i) + 16;
                j = html.ToLower().IndexOf("</p></td>", i);
                string copyTotal = html.Substring(i, j - i).Replace(" ", "");

                counter = new Counter(CounterType.ScanPage);
                counter.Total = Convert.ToInt32(copyTotal);
                if (counter.Total > 0) countersList.Add(counter);
            }
            catch { }

            // The result replaces CountersList in LoadCountersList.
            return countersList;
        }

        /// <summary>
        /// Picks the parser from marker words in the lowercased page, and the first match wins:
        /// "impresos" means Spanish, then "impresso" Portuguese, then "job" English. A page with
        /// "job" and one of the other markers is taken as that other language. Example: the
        /// Portuguese label "ticos impressos" contains "impresso" but not "impresos", so it selects
        /// Portuguese.
        /// </summary>
        private Language GetLanguageHtmlParser(string html)
        {
            // The lowercase copy makes each test case-insensitive. IndexOf returns -1 when a
            // marker is absent, which is why each test compares with -1.
            if (html.ToLower().IndexOf("impresos") > -1) return Language.ES_ES;
            else if (html.ToLower().IndexOf("impresso") > -1) return Language.PT_BR;
            else if (html.ToLower().IndexOf("job") > -1) return Language.EN_EN;
            else return Language.Unknown;
        }

        #endregion
    }
}
