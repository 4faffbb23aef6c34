/*
 * Reads usage counters and supply status for one printer through its embedded web server and a
 * separate status helper. LoadCountersList fetches the device statistics page twice: once to
 * detect the page language and once with credentials. It then hands the authenticated HTML to the
 * matching parser and stores the resulting list on the shared device object. Each parser cuts the
 * HTML into slices between fixed label strings and converts the text between cell tags into
 * integers; most counters sit in their own try block, so a missing row drops only that counter.
 * LoadSuppliesList lets the base class build the supply list, then overwrites each entry's
 * remaining status by position.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Alerts;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Net;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels {
    /// <summary>
    /// Every public method reads or writes the inherited _printerDevice field set in the
    /// constructor, so an instance belongs to one device and its results land on that device object
    /// rather than being returned. Only the private parsers return lists, and LoadCountersList
    /// assigns those to the device.
    /// </summary>
    internal class LexmarkX644e : LexmarkStatistics {
		/// <summary>
		/// Address of the device's general settings page, built once from AddressName in the
		/// constructor.
		/// </summary>
		string _urlGeneralSettings;
        /// <summary>
        /// Address of the statistics page; both requests in LoadCountersList go to this URL, so
        /// changing the path here changes what every parser receives.
        /// </summary>
        string _urlDeviceStatistics;

		
		/// <summary>
		/// The device must not be null: its AddressName is read immediately, and the Load methods
		/// later dereference the stored reference without checks.
		/// </summary>
		public LexmarkX644e(PrinterDevice printerDevice) {
			_printerDevice = printerDevice;
			// AddressName is inserted into the URL as given behind a plain http scheme; nothing
			// here checks or escapes it, so the URL is exactly what this concatenation produces.
			_urlGeneralSettings = "http://" + printerDevice.AddressName + "/cgi-bin/dynamic/config/gen/general.html";
            _urlDeviceStatistics = "http://" + printerDevice.AddressName + "/cgi-bin/dynamic/config/reports/devicestatistics.html";
		}


        /// <summary>
        /// Replaces _printerDevice.CountersList wholesale with the parser's result, with no merging
        /// of earlier values. A page with no recognised language word, or a language value without
        /// a case below, throws an exception carrying the localised Parser message. Errors from the
        /// HTTP requests are not caught here and reach the caller unchanged.
        /// </summary>
        public override void LoadCountersList() {

            // The first request sends only the language cookie and no credentials. Its page is
            // used just to detect the language. The counters are parsed from the second,
            // authenticated request, which sends the same cookie.
            HttpInspector linspector = new HttpInspector(_urlDeviceStatistics, new Cookie[] { new Cookie("lexlang", "16") });
            // The second request below also gets its cookie only through this property, because
            // the constructor overload it uses takes a user name and password instead of cookies.
            linspector.Cookies = new Cookie[] { new Cookie("lexlang", "16") };
            // If this unauthenticated request throws, the method ends before the credentials are
            // ever sent.
            string html = linspector.RequestHTML();
              
            // Detection looks only at this first page; GetLanguageHtmlParser sets the order in
            // which the three marker words are tried.
            Language language = GetLanguageHtmlParser(html);
            // Stopping here means no authenticated request is made when the page language is not
            // recognised.
            if (language == Language.Unknown) {
                throw new Exception(Core.Globalization.ResourceHelper.GetString("Parser"));
            }
            // HttpCredential must be set on the device, since its UserName and Password are read
            // without a null check.
            linspector = new HttpInspector(_urlDeviceStatistics, _printerDevice.HttpCredential.UserName, _printerDevice.HttpCredential.Password);
            linspector.Cookies = new Cookie[] { new Cookie("lexlang", "16") };
            // The language chosen from the first page is applied to this second page unchecked;
            // the parsers only ever see this authenticated HTML.
            html = linspector.RequestHTML();

            switch (language) {
                case Language.EN_EN:
                    _printerDevice.CountersList = GetCountersListHtmlParserInEnglish(html);
                    break;

                case Language.ES_ES:
                    _printerDevice.CountersList = GetCountersListHtmlParserInEspanol(html);
                    break;

                // The Portuguese parser can return the list the base loader already stored, in
                // which case this line assigns the property its own current value.
                case Language.PT_BR:
                    _printerDevice.CountersList = GetCountersListHtmlParserInPortuguese(html);
                    break;

                // Reached for any Language value other than the three handled ones, and gives the
                // same Parser exception as the Unknown check above.
                default:
                    throw new Exception(Core.Globalization.ResourceHelper.GetString("Parser"));
            }
        }

        /// <summary>
        /// Parses the Portuguese layout and differs from the other two parsers in three ways.
        /// Failing to find the side-count section or its first value hands the whole job to the
        /// base class loader. Paper-size counters come from a shared web parser instead of inline
        /// code. Scan counters are read row by row through getCounterInHtmlWhere. Print, fax and
        /// copy counters take Mono from their row and derive Color by subtraction.
        /// </summary>
        private List<Counter> GetCountersListHtmlParserInPortuguese(string html) {
            List<Counter> counters = new List<Counter>();

            
            // begin and end are cursors shared by every block. Each block sets both before using
            // them, so a block that fails midway leaves nothing the next block reads, apart from
            // htmlParsed, which only the first block sets.
            int begin = 0;
            int end = 0;

            string htmlParsed = string.Empty;

            // Gives the variable an initial value; every block replaces it with a new typed
            // Counter before adding anything.
            Counter counter = new Counter();

            //------------------------------

            try
            {
                // The search runs on a lowercased copy, but the indices are then used on the
                // original string, which relies on ToLower keeping the length. If the label is
                // absent, begin is -1, the IndexOf call on the next line throws for a negative
                // start index, and control goes to the fallback below.
                begin = html.ToLower().IndexOf("contagem lados de m");
                end = html.ToLower().IndexOf("</table>", begin);
                // htmlParsed runs from the section header to the first </table> after it. The
                // print, fax, copy and paper searches stay inside this slice, while the duplex and
                // scan searches later use the full page.
                htmlParsed = html.Substring(begin, end - begin);

                // The value is the text between the end of the label and the next cell close;
                // removing spaces lets a grouped figure such as "12 345" convert to 12345.
                begin = htmlParsed.IndexOf("Lados selecionados</p></td><td><p>") + "Lados selecionados</p></td><td><p>".Length;
                end = htmlParsed.IndexOf("</p></td>", begin);
                string pb = htmlParsed.Substring(begin, (end - begin)).Replace(" ", "");

                counter = new Counter(CounterType.Pages);
                // Convert.ToInt32 throws on anything but an optionally signed integer, so a
                // non-numeric cell also triggers the fallback.
                counter.Total = Convert.ToInt32(pb);
                // A zero total is not added. The same rule applies to every counter in the three
                // parsers, so an empty list means no positive value was found.
                if (counter.Total > 0) counters.Add(counter);
            }
            catch
            {
                // Delegates to the base class loader, which fills _printerDevice.CountersList on
                // its own; that list is returned so the caller's assignment keeps it.
                base.LoadCountersList();
                return _printerDevice.CountersList;
            }

            //------------------------------
            try {
                // The Print slice runs from the Imprimir row to 60 characters past the point where
                // the next Total label starts, so the text after that label falls inside the
                // slice. If fewer than 60 characters follow, Substring throws and only the Print
                // counter is skipped.
                begin = htmlParsed.IndexOf("<b>Imprimir</b></p></td><td><p>");
                end = htmlParsed.IndexOf("Total</p></td><td><p>", begin) + 60;
                string print = htmlParsed.Substring(begin, end - begin);

                // Mono is the first value after the Monocrom prefix inside this slice; spaces and
                // any '>' characters are stripped before conversion.
                begin = print.IndexOf("Monocrom") + "Monocrom?tica</p></td><td><p>".Length;
                end = print.IndexOf("</p></td>", begin);
                string mono = print.Substring(begin, end - begin).Replace(" ", "").Replace(">", "");

                // Total is searched from the slice start; because the slice begins at the Imprimir
                // row, the first Total found belongs to this section.
                begin = print.IndexOf("Total</p></td><td><p>") + "Total</p></td><td><p>".Length;
                end = print.IndexOf("</p></td>", begin);
                string total = print.Substring(begin, end - begin).Replace(" ", "");

                counter = new Counter(CounterType.Print);
                counter.Total = Convert.ToInt32(total);
                counter.Mono = Convert.ToInt32(mono);
                // Color is derived, not read: Total 500 and Mono 420 give Color 80. Nothing checks
                // that Mono is not larger than Total, and the counter is kept whenever Total is
                // positive.
                counter.Color = counter.Total - counter.Mono;

                if (counter.Total > 0) counters.Add(counter);
            }
            catch { }

            //------------------------------
            try {
                // Fax follows the same slice-and-subtract steps as Print, starting from the Fax
                // row of the section.
                begin = htmlParsed.IndexOf("<b>Fax</b></p></td><td><p>");
                end = htmlParsed.IndexOf("Total</p></td><td><p>", begin) + 60;
                string fax = htmlParsed.Substring(begin, end - begin);

                // As in the print section, only the prefix "Monocrom" is searched, and the skip
                // adds the length of the full 29-character label.
                begin = fax.IndexOf("Monocrom") + "Monocrom?tica</p></td><td><p>".Length;
                end = fax.IndexOf("</p></td>", begin);
                string mono = fax.Substring(begin, end - begin).Replace(" ", "").Replace(">", "");

                begin = fax.IndexOf("Total</p></td><td><p>") + "Total</p></td><td><p>".Length;
                end = fax.IndexOf("</p></td>", begin);
                string total = fax.Substring(begin, end - begin).Replace(" ", "");

                counter = new Counter(CounterType.Fax);
                counter.Total = Convert.ToInt32(total);
                counter.Mono = Convert.ToInt32(mono);
                counter.Color = counter.Total - counter.Mono;

                if (counter.Total > 0) counters.Add(counter);
            }
            catch { }

            //------------------------------
            try {
                // The copy row is found by the tail of its label plus the closing bold and cell
                // tags, so the search needs no accented letter; the first match in htmlParsed
                // wins.
                begin = htmlParsed.IndexOf("pia</b></p></td><td><p>");
                end = htmlParsed.IndexOf("Total</p></td><td><p>", begin) + 60;
                string cop = htmlParsed.Substring(begin, end - begin);

                // This literal has the same 29-character length as the ones used for print and
                // fax, so the skip distance is identical.
                begin = cop.IndexOf("Monocrom") + "Monocromatica</p></td><td><p>".Length;
                end = cop.IndexOf("</p></td>", begin);
                string mono = cop.Substring(begin, end - begin).Replace(" ", "").Replace(">", "");

                begin = cop.IndexOf("Total</p></td><td><p>") + "Total</p></td><td><p>".Length;
                end = cop.IndexOf("</p></td>", begin);
                string total = cop.Substring(begin, end - begin).Replace(" ", "");

                counter = new Counter(CounterType.Copy);
                counter.Total = Convert.ToInt32(total);
                counter.Mono = Convert.ToInt32(mono);
                counter.Color = counter.Total - counter.Mono;

                if (counter.Total > 0) counters.Add(counter);
            }
            catch { }

            //------------------------------
            string htmlPaper = "";
            string htmlDuplex = "";
            try {
                // The paper slice starts at the mono-sides row, matched by the tail of its label,
                // and ends at the first "total" after it. If this slice cannot be cut, the method
                // returns at once with the counters gathered so far, so the paper, duplex and scan
                // counters are all skipped.
                begin = htmlParsed.ToLower().IndexOf("ticos impressos</b></p></td><td><p>");
                end = htmlParsed.ToLower().IndexOf("total", begin);
                htmlPaper = htmlParsed.Substring(begin, end - begin);

                try {
                    // This slice is optional. When its row is missing, htmlDuplex stays empty and
                    // only the first slice carries values.
                    begin = htmlParsed.ToLower().IndexOf("lados coloridos impressos</b></p></td><td><p>");
                    end = htmlParsed.ToLower().IndexOf("total", begin);
                    htmlDuplex = htmlParsed.Substring(begin, end - begin);
                } catch { }
            } catch {
                return counters;
            }

            // Paper-size counters are appended in whatever order the shared parser returns them.
            // This call is outside any try block, so an exception from it leaves this method and
            // then LoadCountersList.
            counters.AddRange(new LexmarkWebParser.CountersWebParser().ParseCounters(htmlPaper, htmlDuplex));

            //------------------------------
            try {
                // Duplex values are searched in the full page because htmlParsed ends at the first
                // </table> after the side-count header. The search moves forward through the
                // sheet-count heading, then the used-pages row after it, then the next value cell;
                // +16 is the length of "</p></td><td><p>".
                begin = html.ToLower().IndexOf("contagem folhas de m");
                begin = html.ToLower().IndexOf("ginas usadas", begin);
                begin = html.ToLower().IndexOf("</p></td><td><p>", begin) + 16;
                end = html.ToLower().IndexOf("</p></td>", begin);

                int page_pb = Convert.ToInt32(html.Substring(begin, end - begin).Replace(" ", ""));

                // This label is searched from the start of the page, not from the sheet section,
                // so its first occurrence anywhere in the page supplies the side count.
                begin = html.ToLower().IndexOf("lados selecionados");
                begin = html.ToLower().IndexOf("</p></td><td><p>", begin) + 16;
                end = html.ToLower().IndexOf("</p></td>", begin);

                int duplex_page_pb = Convert.ToInt32(html.Substring(begin, end - begin).Replace(" ", ""));

                // When each sheet has one or two sides, sides minus sheets equals the number of
                // sheets printed on both faces, and doubling gives the sides on those sheets.
                // Example: 1000 sheets and 1300 sides give (1300 − 1000) × 2 = 600.
                if (duplex_page_pb > page_pb) {
                    counter = new Counter(CounterType.Duplex);
                    counter.Total = ((duplex_page_pb - page_pb) * 2);
                    if (counter.Total > 0) counters.Add(counter);
                } else {
                    // The empty catch just below catches this exception, so a side count equal to
                    // or below the sheet count simply adds no Duplex counter, and the message text
                    // is never shown.
                    throw new Exception("Valores inválidos para calculo de contador duplex.");
                }
            }
            catch { }

            //------------------------------

            string htmS = "uso de digitaliza";
            // Scan counters come from the base helper. It receives the full page, the section
            // marker in htmS, a row label and the counter type, and the two false flags are passed
            // through unchanged. The rows labelled rede, usb direta and local are all passed the
            // same SCAN_NETWORK type, so how they combine depends on that helper.
            getCounterInHtmlWhere(html, htmS, "pia", CounterType.SCAN_COPY, false, false, counters);
            getCounterInHtmlWhere(html, htmS, "fax", CounterType.SCAN_FAX, false, false, counters);
            getCounterInHtmlWhere(html, htmS, "rede", CounterType.SCAN_NETWORK, false, false, counters);
            getCounterInHtmlWhere(html, htmS, "usb direta", CounterType.SCAN_NETWORK, false, false, counters);
            getCounterInHtmlWhere(html, htmS, "local", CounterType.SCAN_NETWORK, false, false, counters);

            // Reaching here means the paper slices were found; the list holds only counters whose
            // totals were positive.
            return counters;
        }

        /// <summary>
        /// Parses the English layout. The header search is outside any try block: without "Media
        /// Side Count", begin is -1, the IndexOf on the next line throws for a negative start
        /// index, and the exception leaves LoadCountersList. After that every counter is optional.
        /// Paper sizes are parsed inline, and each sums plain paper with a fixed set of custom and
        /// card types.
        /// </summary>
        private List<Counter> GetCountersListHtmlParserInEnglish(string html) {
            List<Counter> counters = new List<Counter>();

            int begin = html.IndexOf("<b>Media Side Count</b></p></td><td><p>");
            // begin comes from a case-sensitive search on the original text, while end comes from
            // the lowercased copy; both index the same characters as long as lowering keeps the
            // length.
            int end = html.ToLower().IndexOf("</table>", begin);
            string htmlParsed = html.Substring(begin, end - begin);

            Counter counter = new Counter();


            //------------------------------
            try {
                // Pages is the first Picked Sides value inside the side-count slice; spaces and
                // '>' characters are removed before conversion.
                begin = htmlParsed.IndexOf("Picked Sides</p></td><td><p>") + "Picked Sides</p></td><td><p>".Length;
                end = htmlParsed.IndexOf("</p></td>", begin);
                string pb = htmlParsed.Substring(begin, (end - begin)).Replace(" ", "").Replace(">", "");

                counter = new Counter(CounterType.Pages);
                counter.Total = Convert.ToInt32(pb);
                if (counter.Total > 0) counters.Add(counter);
            }
            catch { }

            //------------------------------
            try {
                // The slice rule is the same as in the Portuguese parser: from the Print row to 60
                // characters past the start of its Total label. Substring throws, and the counter
                // is skipped, when the page ends sooner.
                begin = htmlParsed.IndexOf("<b>Print</b></p></td><td><p>");
                end = htmlParsed.IndexOf("Total</p></td><td><p>", begin) + 60;
                string print = htmlParsed.Substring(begin, end - begin);

                // The first "Mono" row inside the slice is taken, and it belongs to Print because
                // the slice starts at the Print row.
                begin = print.IndexOf("Mono</p></td><td><p>") + "Mono</p></td><td><p>".Length;
                end = print.IndexOf("</p></td>", begin);
                string mono = print.Substring(begin, end - begin).Replace(" ", "").Replace(">", "");

                begin = print.IndexOf("Total</p></td><td><p>") + "Total</p></td><td><p>".Length;
                end = print.IndexOf("</p></td>", begin);
                string total = print.Substring(begin, end - begin).Replace(" ", "");

                counter = new Counter(CounterType.Print);
                counter.Total = Convert.ToInt32(total);
                counter.Mono = Convert.ToInt32(mono);
                // Example: Total 2000 and Mono 1500 give Color 500.
                counter.Color = counter.Total - counter.Mono;

                if (counter.Total > 0) counters.Add(counter);
            }
            catch { }

            //------------------------------
            try {
                // Fax repeats the Print steps from the Fax row onward.
                begin = htmlParsed.IndexOf("<b>Fax</b></p></td><td><p>");
                end = htmlParsed.IndexOf("Total</p></td><td><p>", begin) + 60;
                string fax = htmlParsed.Substring(begin, end - begin);

                begin = fax.IndexOf("Mono</p></td><td><p>") + "Mono</p></td><td><p>".Length;
                end = fax.IndexOf("</p></td>", begin);
                string mono = fax.Substring(begin, end - begin).Replace(" ", "").Replace(">", "");

                begin = fax.IndexOf("Total</p></td><td><p>") + "Total</p></td><td><p>".Length;
                end = fax.IndexOf("</p></td>", begin);
                string total = fax.Substring(begin, end - begin).Replace(" ", "");

                counter = new Counter(CounterType.Fax);
                counter.Total = Convert.ToInt32(total);
                counter.Mono = Convert.ToInt32(mono);
                counter.Color = counter.Total - counter.Mono;

                if (counter.Total > 0) counters.Add(counter);
            }
            catch { }

            //------------------------------
            try {
                // Copy repeats the Print steps from the Copy row onward.
                begin = htmlParsed.IndexOf("<b>Copy</b></p></td><td><p>");
                end = htmlParsed.IndexOf("Total</p></td><td><p>", begin) + 60;
                string cop = htmlParsed.Substring(begin, end - begin);

                begin = cop.IndexOf("Mono</p></td><td><p>") + "Mono</p></td><td><p>".Length;
                end = cop.IndexOf("</p></td>", begin);
                string mono = cop.Substring(begin, end - begin).Replace(" ", "").Replace(">", "");

                begin = cop.IndexOf("Total</p></td><td><p>") + "Total</p></td><td><p>".Length;
                end = cop.IndexOf("</p></td>", begin);
                string total = cop.Substring(begin, end - begin).Replace(" ", "");

                counter = new Counter(CounterType.Copy);
                counter.Total = Convert.ToInt32(total);
                counter.Mono = Convert.ToInt32(mono);
                counter.Color = counter.Total - counter.Mono;

                if (counter.Total > 0) counters.Add(counter);
            }
            catch { }

            //------------------------------
            string htmlPaper = "";
            string htmlDuplex = "";
            try {
                // htmlPaper holds the mono-sides rows up to the first "Total" after them.
                // htmlDuplex holds the rows after "Color Sides Printed" and feeds the Color part
                // of every paper counter below.
                begin = htmlParsed.IndexOf("Mono Sides Printed</b></p></td><td><p>");
                end = htmlParsed.IndexOf("Total", begin);
                htmlPaper = htmlParsed.Substring(begin, end - begin);

                try {
                    begin = htmlParsed.IndexOf("Color Sides Printed</b></p></td><td><p>");
                    end = htmlParsed.IndexOf("Total", begin);
                    htmlDuplex = htmlParsed.Substring(begin, end - begin);
                } catch { }
            } catch {
                // Without the mono-sides rows the method returns early, so paper sizes, Duplex and
                // Scan_Total are never read.
                return counters;
            }

            //---------------------------------------
            //Paper A3
            try {
                // Each paper block needs its plain paper row in htmlPaper; if that row is missing
                // or not numeric, the outer catch drops the whole counter for that size.
                begin = htmlPaper.IndexOf("A3-Plain Paper</p></td><td><p>") + "A3-Plain Paper</p></td><td><p>".Length;
                end = htmlPaper.IndexOf("</p></td>", begin);
                string pb = htmlPaper.Substring(begin, end - begin).Replace(" ", "");

                counter = new Counter(CounterType.PAPER_A3);
                counter.Mono = Convert.ToInt32(pb);

                // Extra paper types are optional and each has its own try block, so a missing type
                // adds nothing and the sum continues.
                try {
                    begin = htmlPaper.IndexOf("A3-Custom Type 6</p></td><td><p>") + "A3-Custom Type 6</p></td><td><p>".Length;
                    end = htmlPaper.IndexOf("</p></td>", begin);
                    pb = htmlPaper.Substring(begin, end - begin).Replace(" ", "");
                    counter.Mono += Convert.ToInt32(pb);
                } catch { }
                try {
                    begin = htmlPaper.IndexOf("A3-Custom Type 2</p></td><td><p>") + "A3-Custom Type 2</p></td><td><p>".Length;
                    end = htmlPaper.IndexOf("</p></td>", begin);
                    pb = htmlPaper.Substring(begin, end - begin).Replace(" ", "");
                    counter.Mono += Convert.ToInt32(pb);
                } catch { }

                // When a color slice is present, its plain paper row becomes mandatory: an
                // exception here skips to the outer catch and the size is dropped, mono part
                // included.
                if (htmlDuplex != "") {
                    begin = htmlDuplex.IndexOf("A3-Plain Paper</p></td><td><p>") + "A3-Plain Paper</p></td><td><p>".Length;
                    end = htmlDuplex.IndexOf("</p></td>", begin);
                    pb = htmlDuplex.Substring(begin, end - begin).Replace(" ", "");
                    counter.Color = Convert.ToInt32(pb);

                    try {
                        begin = htmlDuplex.IndexOf("A3-Custom Type 6</p></td><td><p>") + "A3-Custom Type 6</p></td><td><p>".Length;
                        end = htmlDuplex.IndexOf("</p></td>", begin);
                        pb = htmlDuplex.Substring(begin, end - begin).Replace(" ", "");
                        counter.Color += Convert.ToInt32(pb);
                    } catch { }

                    try {
                        begin = htmlDuplex.IndexOf("A3-Custom Type 2</p></td><td><p>") + "A3-Custom Type 2</p></td><td><p>".Length;
                        end = htmlDuplex.IndexOf("</p></td>", begin);
                        pb = htmlDuplex.Substring(begin, end - begin).Replace(" ", "");
                        counter.Color += Convert.ToInt32(pb);
                    } catch  { }
                    // Example: mono rows 800 + 20 + 0 and color rows 150 + 0 + 5 give Mono 820,
                    // Color 155 and Total 975.
                    counter.Total = counter.Mono + counter.Color;
                } else {
                    // Without a color slice, Color is never assigned here and Total equals the
                    // mono sum.
                    counter.Total = counter.Mono;
                }

                if (counter.Total > 0) counters.Add(counter);
            }
            catch { }
            //---------------------------------------

            //Paper A4
            try {
                // A4 also sums the Card Stock row in both slices. Example: plain 1200, type 6 30,
                // type 2 missing and card stock 5 give Mono 1235.
                begin = htmlPaper.IndexOf("A4-Plain Paper</p></td><td><p>") + "A4-Plain Paper</p></td><td><p>".Length;
                end = htmlPaper.IndexOf("</p></td>", begin);
                string pb = htmlPaper.Substring(begin, end - begin).Replace(" ", "");

                counter = new Counter(CounterType.PAPER_A4);
                counter.Mono = Convert.ToInt32(pb);
                
                try {
                    begin = htmlPaper.IndexOf("A4-Custom Type 6</p></td><td><p>") + "A4-Custom Type 6</p></td><td><p>".Length;
                    end = htmlPaper.IndexOf("</p></td>", begin);
                    pb = htmlPaper.Substring(begin, end - begin).Replace(" ", "");
                    counter.Mono += Convert.ToInt32(pb);
                } catch { }
                try {
                    begin = htmlPaper.IndexOf("A4-Custom Type 2</p></td><td><p>") + "A4-Custom Type 2</p></td><td><p>".Length;
                    end = htmlPaper.IndexOf("</p></td>", begin);
                    pb = htmlPaper.Substring(begin, end - begin).Replace(" ", "");
                    counter.Mono += Convert.ToInt32(pb);
                } catch  { }
                try {
                    begin = htmlPaper.IndexOf("A4-Card Stock</p></td><td><p>") + "A4-Card Stock</p></td><td><p>".Length;
                    end = htmlPaper.IndexOf("</p></td>", begin);
                    pb = htmlPaper.Substring(begin, end - begin).Replace(" ", "");
                    counter.Mono += Convert.ToInt32(pb);
                } catch  { }

                if (htmlDuplex != "") {
                    begin = htmlDuplex.IndexOf("A4-Plain Paper</p></td><td><p>") + "A4-Plain Paper</p></td><td><p>".Length;
                    end = htmlDuplex.IndexOf("</p></td>", begin);
                    pb = htmlDuplex.Substring(begin, end - begin).Replace(" ", "");
                    counter.Color = Convert.ToInt32(pb);

                    try {
                        begin = htmlDuplex.IndexOf("A4-Custom Type 6</p></td><td><p>") + "A4-Custom Type 6</p></td><td><p>".Length;
                        end = htmlDuplex.IndexOf("</p></td>", begin);
                        pb = htmlDuplex.Substring(begin, end - begin).Replace(" ", "");
                        counter.Color += Convert.ToInt32(pb);
                    } catch { }

                    try {
                        begin = htmlDuplex.IndexOf("A4-Custom Type 2</p></td><td><p>") + "A4-Custom Type 2</p></td><td><p>".Length;
                        end = htmlDuplex.IndexOf("</p></td>", begin);
                        pb = htmlDuplex.Substring(begin, end - begin).Replace(" ", "");
                        counter.Color += Convert.ToInt32(pb);
                    } catch { }

                    try {
                        begin = htmlDuplex.IndexOf("A4-Card Stock</p></td><td><p>") + "A4-Card Stock</p></td><td><p>".Length;
                        end = htmlDuplex.IndexOf("</p></td>", begin);
                        pb = htmlDuplex.Substring(begin, end - begin).Replace(" ", "");
                        counter.Color += Convert.ToInt32(pb);
                    } catch { }

                    counter.Total = counter.Mono + counter.Color;
                } else {
                    counter.Total = counter.Mono;
                }

                if (counter.Total > 0) counters.Add(counter);
            }
            catch { }
            //---------------------------------------

            //Paper A5
            try {
                // The A5 mono sum reads plain paper and Custom Type 6 only, while its color sum
                // below also adds Custom Type 2, so the two halves use different row sets.
                begin = htmlPaper.IndexOf("A5-Plain Paper</p></td><td><p>") + "A5-Plain Paper</p></td><td><p>".Length;
                end = htmlPaper.IndexOf("</p></td>", begin);
                string pb = htmlPaper.Substring(begin, end - begin).Replace(" ", "");

                counter = new Counter(CounterType.PAPER_A5);
                counter.Mono = Convert.ToInt32(pb);
                
                try {
                    begin = htmlPaper.IndexOf("A5-Custom Type 6</p></td><td><p>") + "A5-Custom Type 6</p></td><td><p>".Length;
                    end = htmlPaper.IndexOf("</p></td>", begin);
                    pb = htmlPaper.Substring(begin, end - begin).Replace(" ", "");
                    counter.Mono += Convert.ToInt32(pb);
                }
                catch { }

                if (htmlDuplex != "") {
                    begin = htmlDuplex.IndexOf("A5-Plain Paper</p></td><td><p>") + "A5-Plain Paper</p></td><td><p>".Length;
                    end = htmlDuplex.IndexOf("</p></td>", begin);
                    pb = htmlDuplex.Substring(begin, end - begin).Replace(" ", "");
                    counter.Color = Convert.ToInt32(pb);

                    try {
                        begin = htmlDuplex.IndexOf("A5-Custom Type 6</p></td><td><p>") + "A5-Custom Type 6</p></td><td><p>".Length;
                        end = htmlDuplex.IndexOf("</p></td>", begin);
                        pb = htmlDuplex.Substring(begin, end - begin).Replace(" ", "");
                        counter.Color += Convert.ToInt32(pb);
                    }
                    catch { }
                    try {
                        begin = htmlDuplex.IndexOf("A5-Custom Type 2</p></td><td><p>") + "A5-Custom Type 2</p></td><td><p>".Length;
                        end = htmlDuplex.IndexOf("</p></td>", begin);
                        pb = htmlDuplex.Substring(begin, end - begin).Replace(" ", "");
                        counter.Color += Convert.ToInt32(pb);
                    }
                    catch { }
                    counter.Total = counter.Mono + counter.Color;
                } else {
                    counter.Total = counter.Mono;
                }

                if (counter.Total > 0) counters.Add(counter);
            }
            catch { }
            //---------------------------------------

            //Paper Legal
            try {
                // Legal, Executive and Letter each sum only the plain paper and Custom Type 6
                // rows, in both slices, under their own label prefixes.
                begin = htmlPaper.IndexOf("Legal-Plain Paper</p></td><td><p>") + "Legal-Plain Paper</p></td><td><p>".Length;
                end = htmlPaper.IndexOf("</p></td>", begin);
                string pb = htmlPaper.Substring(begin, end - begin).Replace(" ", "");

                counter = new Counter(CounterType.PAPER_LEGAL);
                counter.Mono = Convert.ToInt32(pb);
                
                try {
                    begin = htmlPaper.IndexOf("Legal-Custom Type 6</p></td><td><p>") + "Legal-Custom Type 6</p></td><td><p>".Length;
                    end = htmlPaper.IndexOf("</p></td>", begin);
                    pb = htmlPaper.Substring(begin, end - begin).Replace(" ", "");
                    counter.Mono += Convert.ToInt32(pb);
                }
                catch {
                }

                
                if (htmlDuplex != "") {
                    begin = htmlDuplex.IndexOf("Legal-Plain Paper</p></td><td><p>") + "Legal-Plain Paper</p></td><td><p>".Length;
                    end = htmlDuplex.IndexOf("</p></td>", begin);
                    pb = htmlDuplex.Substring(begin, end - begin).Replace(" ", "");
                    counter.Color = Convert.ToInt32(pb);
                    
                    try {
                        begin = htmlDuplex.IndexOf("Legal-Custom Type 6</p></td><td><p>") + "Legal-Custom Type 6</p></td><td><p>".Length;
                        end = htmlDuplex.IndexOf("</p></td>", begin);
                        pb = htmlDuplex.Substring(begin, end - begin).Replace(" ", "");
                        counter.Color += Convert.ToInt32(pb);
                    }
                    catch {
                    }

                    
                    counter.Total = counter.Mono + counter.Color;
                } else {
                    counter.Total = counter.Mono;
                }

                if (counter.Total > 0) counters.Add(counter);
            }
            catch { }
            //---------------------------------------

            //Paper Executivo
            try {
                begin = htmlPaper.IndexOf("Executive-Plain Paper</p></td><td><p>") + "Executive-Plain Paper</p></td><td><p>".Length;
                end = htmlPaper.IndexOf("</p></td>", begin);
                string pb = htmlPaper.Substring(begin, end - begin).Replace(" ", "");

                counter = new Counter(CounterType.PAPER_EXECUTIVE);
                counter.Mono = Convert.ToInt32(pb);
                
                try {
                    begin = htmlPaper.IndexOf("Executive-Custom Type 6</p></td><td><p>") + "Executive-Custom Type 6</p></td><td><p>".Length;
                    end = htmlPaper.IndexOf("</p></td>", begin);
                    pb = htmlPaper.Substring(begin, end - begin).Replace(" ", "");
                    counter.Mono += Convert.ToInt32(pb);
                }
                catch {
                }

                
                if (htmlDuplex != "") {
                    begin = htmlDuplex.IndexOf("Executive-Plain Paper</p></td><td><p>") + "Executive-Plain Paper</p></td><td><p>".Length;
                    end = htmlDuplex.IndexOf("</p></td>", begin);
                    pb = htmlDuplex.Substring(begin, end - begin).Replace(" ", "");
                    counter.Color = Convert.ToInt32(pb);
                    
                    try {
                        begin = htmlDuplex.IndexOf("Executive-Custom Type 6</p></td><td><p>") + "Executive-Custom Type 6</p></td><td><p>".Length;
                        end = htmlDuplex.IndexOf("</p></td>", begin);
                        pb = htmlDuplex.Substring(begin, end - begin).Replace(" ", "");
                        counter.Color += Convert.ToInt32(pb);
                    }
                    catch { }

                    counter.Total = counter.Mono + counter.Color;
                } else {
                    counter.Total = counter.Mono;
                }

                if (counter.Total > 0) counters.Add(counter);
            }
            catch { }
            //---------------------------------------

            //Paper Letter
            try {
                begin = htmlPaper.IndexOf("Letter-Plain Paper</p></td><td><p>") + "Letter-Plain Paper</p></td><td><p>".Length;
                end = htmlPaper.IndexOf("</p></td>", begin);
                string pb = htmlPaper.Substring(begin, end - begin).Replace(" ", "");

                counter = new Counter(CounterType.PAPER_LETTER);
                counter.Mono = Convert.ToInt32(pb);

                try {
                    begin = htmlPaper.IndexOf("Letter-Custom Type 6</p></td><td><p>") + "Letter-Custom Type 6</p></td><td><p>".Length;
                    end = htmlPaper.IndexOf("</p></td>", begin);
                    pb = htmlPaper.Substring(begin, end - begin).Replace(" ", "");
                    counter.Mono += Convert.ToInt32(pb);
                }
                catch {
                }

                if (htmlDuplex != "") {
                    begin = htmlDuplex.IndexOf("Letter-Plain Paper</p></td><td><p>") + "Letter-Plain Paper</p></td><td><p>".Length;
                    end = htmlDuplex.IndexOf("</p></td>", begin);
                    pb = htmlDuplex.Substring(begin, end - begin).Replace(" ", "");
                    counter.Color = Convert.ToInt32(pb);

                    try {
                        begin = htmlDuplex.IndexOf("Letter-Custom Type 6</p></td><td><p>") + "Letter-Custom Type 6</p></td><td><p>".Length;
                        end = htmlDuplex.IndexOf("</p></td>", begin);
                        pb = htmlDuplex.Substring(begin, end - begin).Replace(" ", "");
                        counter.Color += Convert.ToInt32(pb);
                    }
                    catch {
                    }

                    counter.Total = counter.Mono + counter.Color;
                } else {
                    counter.Total = counter.Mono;
                }

                if (counter.Total > 0) counters.Add(counter);
            }
            catch { }
            //---------------------------------------

            try
            {
                // The sheet count is found in the full page by searching forward: the sheet-count
                // heading, then the Picked Sheets row after it, then the next value cell, 16
                // characters past the start of "</p></td><td><p>".
                begin = html.ToLower().IndexOf("media sheet count");
                begin = html.ToLower().IndexOf("picked sheets", begin);
                begin = html.ToLower().IndexOf("</p></td><td><p>", begin) + 16;
                end = html.ToLower().IndexOf("</p></td>", begin);

                int sheet_qtd = Convert.ToInt32(html.Substring(begin, end - begin).Replace(" ", ""));

                // Picked Sides is searched from the page start again, so its first occurrence in
                // the page is used, not one tied to the sheet section.
                begin = html.ToLower().IndexOf("picked sides");
                begin = html.ToLower().IndexOf("</p></td><td><p>", begin) + 16;
                end = html.ToLower().IndexOf("</p></td>", begin);

                int sides_qtd = Convert.ToInt32(html.Substring(begin, end - begin).Replace(" ", ""));
                
                // Example: 5000 sheets and 5400 sides give a Duplex total of (5400 − 5000) × 2 =
                // 800. A side count of 5000 or fewer throws into the catch below and adds nothing.
                if (sides_qtd > sheet_qtd) {
                    counter = new Counter(CounterType.Duplex);
                    counter.Total = ((sides_qtd - sheet_qtd) * 2);
                    if (counter.Total > 0) counters.Add(counter);
                } else {
                    throw new Exception("Valores inválidos para calculo de contador duplex.");
                }
            }
            catch { }

            //------------------------------
            try {
                // Scan_Total is taken only from the first "network" row after the Scan Usage
                // heading; no other scan rows are added to it.
                begin = html.ToLower().IndexOf("scan usage");
                begin = html.ToLower().IndexOf("network", begin);
                begin = html.ToLower().IndexOf("</p></td><td><p>", begin) + 16;
                end = html.ToLower().IndexOf("</p></td>", begin);

                string scanner = html.Substring(begin, end - begin).Replace(" ", "");

                counter = new Counter(CounterType.Scan_Total);
                counter.Total = Convert.ToInt32(scanner);
                
                if (counter.Total > 0) counters.Add(counter);
            }
            catch { }

            return counters;
        }

        /// <summary>
        /// This has the same structure as the English parser, with Spanish labels. The header is
        /// matched from "mputo", after the accented letter. A missing header throws up to the
        /// caller.
        /// </summary>
        private List<Counter> GetCountersListHtmlParserInEspanol(string html) {
            List<Counter> counters = new List<Counter>();
            
            int begin = html.IndexOf("mputo de caras del papel</b></p></td><td><p>");
            int end = html.ToLower().IndexOf("</table>", begin);
            string htmlParsed = html.Substring(begin, end - begin);

            Counter counter = new Counter();

            //------------------------------
            try {
                begin = htmlParsed.IndexOf("Caras cargadas</p></td><td><p>") + "Caras cargadas</p></td><td><p>".Length;
                end = htmlParsed.IndexOf("</p></td>", begin);
                string pb = htmlParsed.Substring(begin, (end - begin)).Replace(" ", "").Replace(">", "");

                counter = new Counter(CounterType.Pages);
                counter.Total = Convert.ToInt32(pb);
                if (counter.Total > 0) counters.Add(counter);
            }
            catch { }

            //------------------------------
            try {
                // The Spanish print, fax and copy blocks keep the Mono text in a variable named
                // pto, and Color is again Total minus that value.
                begin = htmlParsed.IndexOf("<b>Impresas</b></p></td><td><p>");
                end = htmlParsed.IndexOf("Total</p></td><td><p>", begin) + 60;
                string imp = htmlParsed.Substring(begin, end - begin);

                begin = imp.IndexOf("Mono</p></td><td><p>") + "Mono</p></td><td><p>".Length;
                end = imp.IndexOf("</p></td>", begin);
                string pto = imp.Substring(begin, end - begin).Replace(" ", "").Replace(">", "");

                begin = imp.IndexOf("Total</p></td><td><p>") + "Total</p></td><td><p>".Length;
                end = imp.IndexOf("</p></td>", begin);
                string total = imp.Substring(begin, end - begin).Replace(" ", "");

                counter = new Counter(CounterType.Print);
                counter.Total = Convert.ToInt32(total);
                counter.Mono = Convert.ToInt32(pto);
                counter.Color = counter.Total - counter.Mono;

                if (counter.Total > 0) counters.Add(counter);
            }
            catch { }

            //------------------------------
            try {
                begin = htmlParsed.IndexOf("<b>Fax</b></p></td><td><p>");
                end = htmlParsed.IndexOf("Total</p></td><td><p>", begin) + 60;
                string fax = htmlParsed.Substring(begin, end - begin);

                begin = fax.IndexOf("Mono</p></td><td><p>") + "Mono</p></td><td><p>".Length;
                end = fax.IndexOf("</p></td>", begin);
                string pto = fax.Substring(begin, end - begin).Replace(" ", "").Replace(">", "");

                begin = fax.IndexOf("Total</p></td><td><p>") + "Total</p></td><td><p>".Length;
                end = fax.IndexOf("</p></td>", begin);
                string total = fax.Substring(begin, end - begin).Replace(" ", "");

                counter = new Counter(CounterType.Fax);
                counter.Total = Convert.ToInt32(total);
                counter.Mono = Convert.ToInt32(pto);
                counter.Color = counter.Total - counter.Mono;

                if (counter.Total > 0) counters.Add(counter);
            }
            catch { }

            //------------------------------
            try {
                // The copy slice is stored in a variable named fax, but it starts at the Copia row
                // and yields the Copy counter.
                begin = htmlParsed.IndexOf("<b>Copia</b></p></td><td><p>");
                end = htmlParsed.IndexOf("Total</p></td><td><p>", begin) + 60;
                string fax = htmlParsed.Substring(begin, end - begin);

                begin = fax.IndexOf("Mono</p></td><td><p>") + "Mono</p></td><td><p>".Length;
                end = fax.IndexOf("</p></td>", begin);
                string pto = fax.Substring(begin, end - begin).Replace(" ", "").Replace(">", "");

                begin = fax.IndexOf("Total</p></td><td><p>") + "Total</p></td><td><p>".Length;
                end = fax.IndexOf("</p></td>", begin);
                string total = fax.Substring(begin, end - begin).Replace(" ", "");

                counter = new Counter(CounterType.Copy);
                counter.Total = Convert.ToInt32(total);
                counter.Mono = Convert.ToInt32(pto);
                counter.Color = counter.Total - counter.Mono;

                if (counter.Total > 0) counters.Add(counter);
            }
            catch { }

            //------------------------------
            string htmlPaper = "";
            string htmlDuplex = "";
            try {
                // htmlPaper holds the rows after the black-sides label and htmlDuplex the rows
                // after the color-sides label; each slice ends at the first "Total" after its
                // start.
                begin = htmlParsed.IndexOf("Caras impresas en negro</b></p></td><td><p>");
                end = htmlParsed.IndexOf("Total", begin);
                htmlPaper = htmlParsed.Substring(begin, end - begin);

                try {
                    begin = htmlParsed.IndexOf("Caras impresas en color</b></p></td><td><p>");
                    end = htmlParsed.IndexOf("Total", begin);
                    htmlDuplex = htmlParsed.Substring(begin, end - begin);
                } catch { }
            } catch {
                return counters;
            }

            //---------------------------------------
            //Paper A3
            try {
                begin = htmlPaper.IndexOf("A3-Papel normal</p></td><td><p>") + "A3-Papel normal</p></td><td><p>".Length;
                end = htmlPaper.IndexOf("</p></td>", begin);
                string pb = htmlPaper.Substring(begin, end - begin).Replace(" ", "");

                counter = new Counter(CounterType.PAPER_A3);
                counter.Mono = Convert.ToInt32(pb);

                try {
                    begin = htmlPaper.IndexOf("A3-Tipo personalizado 6</p></td><td><p>") + "A3-Tipo personalizado 6</p></td><td><p>".Length;
                    end = htmlPaper.IndexOf("</p></td>", begin);
                    pb = htmlPaper.Substring(begin, end - begin).Replace(" ", "");
                    counter.Mono += Convert.ToInt32(pb);
                } catch { }
                try {
                    begin = htmlPaper.IndexOf("A3-Tipo personalizado 2</p></td><td><p>") + "A3-Tipo personalizado 2</p></td><td><p>".Length;
                    end = htmlPaper.IndexOf("</p></td>", begin);
                    pb = htmlPaper.Substring(begin, end - begin).Replace(" ", "");
                    counter.Mono += Convert.ToInt32(pb);
                } catch { }

                if (htmlDuplex != "") {
                    begin = htmlDuplex.IndexOf("A3-Papel normal</p></td><td><p>") + "A3-Papel normal</p></td><td><p>".Length;
                    end = htmlDuplex.IndexOf("</p></td>", begin);
                    pb = htmlDuplex.Substring(begin, end - begin).Replace(" ", "");
                    counter.Color = Convert.ToInt32(pb);

                    try {
                        begin = htmlDuplex.IndexOf("A3-Tipo personalizado 6</p></td><td><p>") + "A3-Tipo personalizado 6</p></td><td><p>".Length;
                        end = htmlDuplex.IndexOf("</p></td>", begin);
                        pb = htmlDuplex.Substring(begin, end - begin).Replace(" ", "");
                        counter.Color += Convert.ToInt32(pb);
                    } catch { }

                    try {
                        begin = htmlDuplex.IndexOf("A3-Tipo personalizado 2</p></td><td><p>") + "A3-Tipo personalizado 2</p></td><td><p>".Length;
                        end = htmlDuplex.IndexOf("</p></td>", begin);
                        pb = htmlDuplex.Substring(begin, end - begin).Replace(" ", "");
                        counter.Color += Convert.ToInt32(pb);
                    } catch { }
                    
                    counter.Total = counter.Mono + counter.Color;
                } else {
                    counter.Total = counter.Mono;
                }

                if (counter.Total > 0) counters.Add(counter);
            }
            catch { }

            //---------------------------------------
            //Paper A4
            try {
                begin = htmlPaper.IndexOf("A4-Papel normal</p></td><td><p>") + "A4-Papel normal</p></td><td><p>".Length;
                end = htmlPaper.IndexOf("</p></td>", begin);
                string pb = htmlPaper.Substring(begin, end - begin).Replace(" ", "");

                counter = new Counter(CounterType.PAPER_A4);
                counter.Mono = Convert.ToInt32(pb);

                try {
                    begin = htmlPaper.IndexOf("A4-Tipo personalizado 6</p></td><td><p>") + "A4-Tipo personalizado 6</p></td><td><p>".Length;
                    end = htmlPaper.IndexOf("</p></td>", begin);
                    pb = htmlPaper.Substring(begin, end - begin).Replace(" ", "");
                    counter.Mono += Convert.ToInt32(pb);
                } catch { }
                try {
                    begin = htmlPaper.IndexOf("A4-Tipo personalizado 2</p></td><td><p>") + "A4-Tipo personalizado 2</p></td><td><p>".Length;
                    end = htmlPaper.IndexOf("</p></td>", begin);
                    pb = htmlPaper.Substring(begin, end - begin).Replace(" ", "");
                    counter.Mono += Convert.ToInt32(pb);
                } catch { }
                try {
                    // The Spanish A4 block reads the Cartulina row in both slices, matching the
                    // card stock row of the English parser.
                    begin = htmlPaper.IndexOf("A4-Cartulina</p></td><td><p>") + "A4-Cartulina</p></td><td><p>".Length;
                    end = htmlPaper.IndexOf("</p></td>", begin);
                    pb = htmlPaper.Substring(begin, end - begin).Replace(" ", "");
                    counter.Mono += Convert.ToInt32(pb);
                } catch  { }

                if (htmlDuplex != "") {
                    begin = htmlDuplex.IndexOf("A4-Papel normal</p></td><td><p>") + "A4-Papel normal</p></td><td><p>".Length;
                    end = htmlDuplex.IndexOf("</p></td>", begin);
                    pb = htmlDuplex.Substring(begin, end - begin).Replace(" ", "");
                    counter.Color = Convert.ToInt32(pb);

                    try {
                        begin = htmlDuplex.IndexOf("A4-Tipo personalizado 6</p></td><td><p>") + "A4-Tipo personalizado 6</p></td><td><p>".Length;
                        end = htmlDuplex.IndexOf("</p></td>", begin);
                        pb = htmlDuplex.Substring(begin, end - begin).Replace(" ", "");
                        counter.Color += Convert.ToInt32(pb);
                    } catch { }

                    try {
                        begin = htmlDuplex.IndexOf("A4-Tipo personalizado 2</p></td><td><p>") + "A4-Tipo personalizado 2</p></td><td><p>".Length;
                        end = htmlDuplex.IndexOf("</p></td>", begin);
                        pb = htmlDuplex.Substring(begin, end - begin).Replace(" ", "");
                        counter.Color += Convert.ToInt32(pb);
                    } catch  { }

                    try {
                        begin = htmlDuplex.IndexOf("A4-Cartulina</p></td><td><p>") + "A4-Cartulina</p></td><td><p>".Length;
                        end = htmlDuplex.IndexOf("</p></td>", begin);
                        pb = htmlDuplex.Substring(begin, end - begin).Replace(" ", "");
                        counter.Color += Convert.ToInt32(pb);
                    } catch { }

                    counter.Total = counter.Mono + counter.Color;
                } else {
                    counter.Total = counter.Mono;
                }

                if (counter.Total > 0) counters.Add(counter);
            }
            catch { }

            //---------------------------------------
            //Paper A5
            try {
                // Unlike the English A5 block, the Spanish one sums Custom Type 6 and Type 2 in
                // both slices.
                begin = htmlPaper.IndexOf("A5-Papel normal</p></td><td><p>") + "A5-Papel normal</p></td><td><p>".Length;
                end = htmlPaper.IndexOf("</p></td>", begin);
                string pb = htmlPaper.Substring(begin, end - begin).Replace(" ", "");

                counter = new Counter(CounterType.PAPER_A5);
                counter.Mono = Convert.ToInt32(pb);

                try {
                    begin = htmlPaper.IndexOf("A5-Tipo personalizado 6</p></td><td><p>") + "A5-Tipo personalizado 6</p></td><td><p>".Length;
                    end = htmlPaper.IndexOf("</p></td>", begin);
                    pb = htmlPaper.Substring(begin, end - begin).Replace(" ", "");
                    counter.Mono += Convert.ToInt32(pb);
                } catch { }
                try {
                    begin = htmlPaper.IndexOf("A5-Tipo personalizado 2</p></td><td><p>") + "A5-Tipo personalizado 2</p></td><td><p>".Length;
                    end = htmlPaper.IndexOf("</p></td>", begin);
                    pb = htmlPaper.Substring(begin, end - begin).Replace(" ", "");
                    counter.Mono += Convert.ToInt32(pb);
                } catch { }

                
                if (htmlDuplex != "") {
                    begin = htmlDuplex.IndexOf("A5-Papel normal</p></td><td><p>") + "A5-Papel normal</p></td><td><p>".Length;
                    end = htmlDuplex.IndexOf("</p></td>", begin);
                    pb = htmlDuplex.Substring(begin, end - begin).Replace(" ", "");
                    counter.Color = Convert.ToInt32(pb);

                    try {
                        begin = htmlDuplex.IndexOf("A5-Tipo personalizado 6</p></td><td><p>") + "A5-Tipo personalizado 6</p></td><td><p>".Length;
                        end = htmlDuplex.IndexOf("</p></td>", begin);
                        pb = htmlDuplex.Substring(begin, end - begin).Replace(" ", "");
                        counter.Color += Convert.ToInt32(pb);
                    } catch { }
                    try {
                        begin = htmlDuplex.IndexOf("A5-Tipo personalizado 2</p></td><td><p>") + "A5-Tipo personalizado 2</p></td><td><p>".Length;
                        end = htmlDuplex.IndexOf("</p></td>", begin);
                        pb = htmlDuplex.Substring(begin, end - begin).Replace(" ", "");
                        counter.Color += Convert.ToInt32(pb);
                    } catch { }
                    counter.Total = counter.Mono + counter.Color;
                } else {
                    counter.Total = counter.Mono;
                }

                if (counter.Total > 0) counters.Add(counter);
            }
            catch { }

            //---------------------------------------
            //Paper Legal
            try {
                begin = htmlPaper.IndexOf("Legal-Papel normal</p></td><td><p>") + "Legal-Papel normal</p></td><td><p>".Length;
                end = htmlPaper.IndexOf("</p></td>", begin);
                string pb = htmlPaper.Substring(begin, end - begin).Replace(" ", "");

                counter = new Counter(CounterType.PAPER_LEGAL);
                counter.Mono = Convert.ToInt32(pb);

                try {
                    begin = htmlPaper.IndexOf("Legal-Tipo personalizado 6</p></td><td><p>") + "Legal-Tipo personalizado 6</p></td><td><p>".Length;
                    end = htmlPaper.IndexOf("</p></td>", begin);
                    pb = htmlPaper.Substring(begin, end - begin).Replace(" ", "");
                    counter.Mono += Convert.ToInt32(pb);
                } catch {
                }

                
                if (htmlDuplex != "") {
                    begin = htmlDuplex.IndexOf("Legal-Papel normal</p></td><td><p>") + "Legal-Papel normal</p></td><td><p>".Length;
                    end = htmlDuplex.IndexOf("</p></td>", begin);
                    pb = htmlDuplex.Substring(begin, end - begin).Replace(" ", "");
                    counter.Color = Convert.ToInt32(pb);

                    try {
                        begin = htmlDuplex.IndexOf("Legal-Tipo personalizado 6</p></td><td><p>") + "Legal-Tipo personalizado 6</p></td><td><p>".Length;
                        end = htmlDuplex.IndexOf("</p></td>", begin);
                        pb = htmlDuplex.Substring(begin, end - begin).Replace(" ", "");
                        counter.Color += Convert.ToInt32(pb);
                    } catch {
                    }

                    
                    counter.Total = counter.Mono + counter.Color;
                } else {
                    counter.Total = counter.Mono;
                }

                if (counter.Total > 0) counters.Add(counter);
            }
            catch { }

            //---------------------------------------
            //Paper Executivo
            try {
                begin = htmlPaper.IndexOf("Ejecutivo-Papel normal</p></td><td><p>") + "Ejecutivo-Papel normal</p></td><td><p>".Length;
                end = htmlPaper.IndexOf("</p></td>", begin);
                string pb = htmlPaper.Substring(begin, end - begin).Replace(" ", "");

                counter = new Counter(CounterType.PAPER_EXECUTIVE);
                counter.Mono = Convert.ToInt32(pb);

                try {
                    begin = htmlPaper.IndexOf("Ejecutivo-Tipo personalizado 6</p></td><td><p>") + "Ejecutivo-Tipo personalizado 6</p></td><td><p>".Length;
                    end = htmlPaper.IndexOf("</p></td>", begin);
                    pb = htmlPaper.Substring(begin, end - begin).Replace(" ", "");
                    counter.Mono += Convert.ToInt32(pb);
                } catch {
                }

                
                if (htmlDuplex != "") {
                    begin = htmlDuplex.IndexOf("Ejecutivo-Papel normal</p></td><td><p>") + "Ejecutivo-Papel normal</p></td><td><p>".Length;
                    end = htmlDuplex.IndexOf("</p></td>", begin);
                    pb = htmlDuplex.Substring(begin, end - begin).Replace(" ", "");
                    counter.Color = Convert.ToInt32(pb);

                    try {
                        begin = htmlDuplex.IndexOf("Ejecutivo-Tipo personalizado 6</p></td><td><p>") + "Ejecutivo-Tipo personalizado 6</p></td><td><p>".Length;
                        end = htmlDuplex.IndexOf("</p></td>", begin);
                        pb = htmlDuplex.Substring(begin, end - begin).Replace(" ", "");
                        counter.Color += Convert.ToInt32(pb);
                    }
                    catch { }
                    
                    counter.Total = counter.Mono + counter.Color;
                } else {
                    counter.Total = counter.Mono;
                }

                if (counter.Total > 0) counters.Add(counter);
            }
            catch { }

            //---------------------------------------
            //Paper Letter
            try {
                begin = htmlPaper.IndexOf("Carta-Papel normal</p></td><td><p>") + "Carta-Papel normal</p></td><td><p>".Length;
                end = htmlPaper.IndexOf("</p></td>", begin);
                string pb = htmlPaper.Substring(begin, end - begin).Replace(" ", "");

                counter = new Counter(CounterType.PAPER_LETTER);
                counter.Mono = Convert.ToInt32(pb);

                try {
                    begin = htmlPaper.IndexOf("Carta-Tipo personalizado 6</p></td><td><p>") + "Carta-Tipo personalizado 6</p></td><td><p>".Length;
                    end = htmlPaper.IndexOf("</p></td>", begin);
                    pb = htmlPaper.Substring(begin, end - begin).Replace(" ", "");
                    counter.Mono += Convert.ToInt32(pb);
                } catch {
                }

                if (htmlDuplex != "") {
                    begin = htmlDuplex.IndexOf("Carta-Papel normal</p></td><td><p>") + "Carta-Papel normal</p></td><td><p>".Length;
                    end = htmlDuplex.IndexOf("</p></td>", begin);
                    pb = htmlDuplex.Substring(begin, end - begin).Replace(" ", "");
                    counter.Color = Convert.ToInt32(pb);

                    try {
                        begin = htmlDuplex.IndexOf("Carta-Tipo personalizado 6</p></td><td><p>") + "Carta-Tipo personalizado 6</p></td><td><p>".Length;
                        end = htmlDuplex.IndexOf("</p></td>", begin);
                        pb = htmlDuplex.Substring(begin, end - begin).Replace(" ", "");
                        counter.Color += Convert.ToInt32(pb);
                    }
                    catch {
                    }

                    counter.Total = counter.Mono + counter.Color;
                } else {
                    counter.Total = counter.Mono;
                }

                if (counter.Total > 0) counters.Add(counter);
            }
            catch { }
            //---------------------------------------

            try
            {
                // The duplex step mirrors the English one, with the sheet-count heading matched
                // from its unaccented tail. Example: 2000 loaded sheets and 2100 loaded sides give
                // (2100 − 2000) × 2 = 200.
                begin = html.ToLower().IndexOf("mputo de hojas de papel");
                begin = html.ToLower().IndexOf("hojas cargadas", begin);
                begin = html.ToLower().IndexOf("</p></td><td><p>", begin) + 16;
                end = html.ToLower().IndexOf("</p></td>", begin);

                int pb = Convert.ToInt32(html.Substring(begin, end - begin).Replace(" ", ""));

                // The loaded-sides label is searched from the page start, so its first occurrence
                // in the page is used.
                begin = html.ToLower().IndexOf("caras cargadas");
                begin = html.ToLower().IndexOf("</p></td><td><p>", begin) + 16;
                end = html.ToLower().IndexOf("</p></td>", begin);

                int ptc = Convert.ToInt32(html.Substring(begin, end - begin).Replace(" ", ""));

                if (ptc > pb) {
                    counter = new Counter(CounterType.Duplex);
                    counter.Total = ((ptc - pb) * 2);
                    if (counter.Total > 0) counters.Add(counter);
                } else {
                    throw new Exception("Valores inválidos para calculo de contador duplex.");
                }
            }
            catch { }

            //------------------------------
            try {
                // The scan value comes from the first "red" substring after the scan heading, and
                // only that one row is read into Scan_Total.
                begin = html.ToLower().IndexOf("uso de esc");
                begin = html.ToLower().IndexOf("red", begin);
                begin = html.ToLower().IndexOf("</p></td><td><p>", begin) + 16;
                end = html.ToLower().IndexOf("</p></td>", begin);

                string scanner = html.Substring(begin, end - begin).Replace(" ", "");

                counter = new Counter(CounterType.Scan_Total);
                counter.Total = Convert.ToInt32(scanner);
                
                if (counter.Total > 0) counters.Add(counter);
            }
            catch { }

            return counters;
        }

        /// <summary>
        /// Returns the language of the first marker word found in a lowercased copy, trying the
        /// Spanish word first, then the Portuguese one, then "job" for English. A page containing
        /// both the Spanish word and "job" counts as Spanish. The words "impresos" and "impresso"
        /// do not contain each other, so the Spanish and Portuguese checks cannot match the same
        /// word.
        /// </summary>
        private Language GetLanguageHtmlParser(string html) {
            if (html.ToLower().IndexOf("impresos") > -1) {
                return Language.ES_ES;
            } else if (html.ToLower().IndexOf("impresso") > -1) {
                return Language.PT_BR;
            } else if (html.ToLower().IndexOf("job") > -1) {
                return Language.EN_EN;
            } else {
                return Language.Unknown;
            }
        }




		/// <summary>
		/// The base loader builds the supply list first; this method then overwrites each entry's
		/// StatusRemain with a value fetched through NpapHelper.
		/// </summary>
		public override void LoadSuppliesList() {
			base.LoadSuppliesList();

			// The helper is built from the resolved IP address. The status call sits outside the
			// try block, so if it throws, the method exits with the base list already loaded and
			// unchanged.
			NpapHelper npap = new NpapHelper(_printerDevice.IpAddressResolved);
			List<int> supplies = npap.GetAllSuppliesStatus();
			try {
				// Pairing is purely positional: the status at index i goes to the supply at index
				// i, in the order the base loader built. Any exception inside the loop ends the
				// pass and leaves the later supplies as the base loader set them.
				for (int i = 0; i < _printerDevice.SuppliesList.Count; i++) {
					if (i > supplies.Count)
						break;
					_printerDevice.SuppliesList[i].StatusRemain = supplies[i];
				}
			} catch (Exception) { }
		}
	}
}
