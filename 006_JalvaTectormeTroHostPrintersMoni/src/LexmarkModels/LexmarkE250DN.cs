/*
 * Reads page counters and supply statuses for one Lexmark E250DN by fetching the printer's
 * statistics web page and cutting numbers out of the HTML with plain text searches.
 * LoadCountersList fetches the page twice. The first fetch only guesses the page language from
 * keywords. The second fetch uses the device's HTTP credentials, and its HTML goes to the
 * Portuguese, English or Spanish parser. Each parser slices a table section and reads the text
 * between a label cell and the next "</p></td>". Most reads sit in their own try, so one
 * unreadable row skips only that counter. LoadSuppliesList lets the base class load supplies, then
 * overlays NPAP status values by list position.
 */
using JalvaTec.tormeTro.Host.Business.Counters;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    /// <summary>
    /// Device-specific reader built on LexmarkStatistics. It uses the inherited _printerDevice both
    /// as its input (address, credentials, IP) and as the place where results are stored. It calls
    /// the base loaders for supplies and, on one Portuguese parsing failure, for counters.
    /// </summary>
    internal class LexmarkE250DN : LexmarkStatistics
    {
        #region Atributes
        private string _urlGeneralSettings;
        /// <summary>
        /// Stats page address, built once in the constructor and used unchanged for both requests
        /// in LoadCountersList.
        /// </summary>
        private string _urlDeviceStatistics;

        #endregion

        #region Constructor 

        /// <summary>
        /// Only stores the device and builds the URL; nothing is fetched until LoadCountersList or
        /// LoadSuppliesList runs.
        /// </summary>
        public LexmarkE250DN(Host.Business.PrinterDevice printerDevice) : base()
        {
            _printerDevice = printerDevice;
            // AddressName is inserted as the host part of a plain http URL with no encoding or
            // checks, so whatever the device holds there is used as is.
            _urlDeviceStatistics = "http://" + printerDevice.AddressName + "/cgi-bin/dynamic/information.html?path=/printer/stats";


        }

        #endregion

        #region Overrides

        /// <summary>
        /// The first fetch carries no credentials and is used only to detect the page language. The
        /// second fetch uses the device's HttpCredential and is the one that gets parsed. The
        /// chosen parser's list replaces _printerDevice.CountersList outright. An unknown language
        /// throws. Exceptions from RequestHTML, or from the unguarded opening slice of the English
        /// and Spanish parsers, are not caught in this method.
        /// </summary>
        public override void LoadCountersList()
        {
            //Busca o lenguage da impressora
            HttpInspector inspector = new HttpInspector(_urlDeviceStatistics, new System.Net.Cookie[] { new System.Net.Cookie("lexlang", "16") });
            // Both requests send the same "lexlang" cookie value. The language guessed from this
            // page is therefore taken to hold for the second page too.
            string html = inspector.RequestHTML();
            // Keyword test, see GetLanguageHtmlParser. A page matching none of its keywords yields
            // Unknown and stops here.
            Language language = GetLanguageHtmlParser(html);

            //Caso não seja possível determinar a lingua
            if (language == Language.Unknown)
            {
                // Thrown before the authenticated request is built, so an unrecognized page never
                // leads to the credentialed fetch.
                throw new Exception("Não será possível realizar o parser para buscar a lista de contadores porque a página HMTL do dispositivo " + _printerDevice.AddressName + " encontra-se em linguagem nao homologada.");
            }
            else //Caso consiga determinar a lingua, busca para linguas já homologadas no parser
            {
                // HttpCredential is dereferenced directly, so it must be set on the device before
                // this method runs; a null credential throws NullReferenceException here.
                HttpInspector inspectorCR = new HttpInspector(_urlDeviceStatistics, _printerDevice.HttpCredential.UserName, _printerDevice.HttpCredential.Password);
                // Gives the authenticated request the same language cookie that the first request
                // carried.
                inspectorCR.Cookies = new System.Net.Cookie[] { new System.Net.Cookie("lexlang", "16") };
                // html now holds the authenticated page; the first page's text is dropped and is
                // used for nothing beyond language detection.
                html = inspectorCR.RequestHTML();

                // Each parser builds and returns its own list. When the Portuguese parser falls
                // back to the base loader, it returns the device's current CountersList, and that
                // same list is assigned back here.
                switch (language)
                {
                    case Language.EN_EN:
                        this._printerDevice.CountersList = GetCountersListHtmlParserInEnglish(html);
                        break;
                    case Language.ES_ES:
                        this._printerDevice.CountersList = GetCountersListHtmlParserInEspanol(html);
                        break;
                    case Language.PT_BR:
                        this._printerDevice.CountersList = GetCountersListHtmlParserInPortuguese(html);
                        break;
                    default:
                        // Reached for any Language value other than the three handled cases; it
                        // raises the same message as the Unknown branch above.
                        throw new Exception("Não será possível realizar o parser para buscar a lista de contadores porque a página HMTL do dispositivo " + _printerDevice.AddressName + " encontra-se em linguagem nao homologada.");
                }
            }
        }

        /// <summary>
        /// Portuguese parser. Unlike the other two parsers, a failure while locating the media side
        /// table or its first value runs the base loader instead of continuing. After that it
        /// reads, in order: the print, fax and copy totals; the mono and color sides sections,
        /// which go to CountersWebParser; duplex; and scan usage. If the mono sides section cannot
        /// be found, it returns early with what it has, skipping duplex and scan.
        /// </summary>
        private List<Counter> GetCountersListHtmlParserInPortuguese(string html)
        {
            List<Counter> counterList = new List<Counter>();
            int index = 0;
            int end = 0;
            String html_part = string.Empty;
            // Placeholder only; each block below creates a new Counter before writing values into
            // it.
            Counter local_counter = new Counter();
            try
            {

                #region Paginas Impressas Decalque
                // The heading is searched case-insensitively. ToLower keeps the string length, so
                // this index is valid on the original html that Substring cuts.
                index = html.ToLower().IndexOf("contagem lados de m");
                // If the heading is absent, index is -1 and IndexOf with a negative start throws
                // ArgumentOutOfRangeException. That lands in the catch below and triggers the base
                // fallback.
                end = html.ToLower().IndexOf("</table>", index);
                // html_part runs from the heading to the first "</table>" after it. Every later
                // section search here, except duplex and scan, looks only inside this slice.
                html_part = html.Substring(index, end - index);

                // Adding the label length moves index to the first character of the value cell. If
                // the label is absent, IndexOf gives -1 and index becomes the label length minus
                // one. The text sliced from there then goes to Convert.ToInt32, and a conversion
                // failure triggers the fallback.
                index = html_part.IndexOf("Lados selecionados</p></td><td><p>") + "Lados selecionados</p></td><td><p>".Length;
                end = html_part.IndexOf("</p></td>", index);

                // Spaces are stripped so that a value written with grouped digits, such as "12
                // 345", converts to 12345.
                string totalBW = html_part.Substring(index, end - index).Replace(" ", "");

                // Only Total is set for this counter; Mono and Color keep whatever Counter's type
                // constructor gives them.
                local_counter = new Counter(CounterType.CounterBlackAndWhitePrinted);
                local_counter.Total = Convert.ToInt32(totalBW);

                // Zero totals are dropped, so a counter the printer reports as 0 gets no entry in
                // the list.
                if (local_counter.Total > 0)
                    counterList.Add(local_counter);
                #endregion
            }
            catch (Exception exp)
            {
                // Runs the base loader, then returns the device's current list rather than
                // anything parsed here; no later section of this method is read in this case.
                base.LoadCountersList();
                return _printerDevice.CountersList;
            }
            #region Paginas Impressas
            try
            {
                // Print block: starts at the "Imprimir" heading cell inside html_part. If the
                // heading is absent, IndexOf on the next line gets start -1, throws, and the empty
                // catch skips only this counter.
                index = html_part.IndexOf("<b>Imprimir</b></p></td><td><p>");
                // The label "Total</p></td><td><p>" is 21 characters long. The extra 60 characters
                // therefore leave 39 for the number and its closing "</p></td>". If fewer than 60
                // characters remain after the label, Substring throws and the counter is skipped.
                end = html_part.IndexOf("Total</p></td><td><p>", index) + 60;
                // Example: the heading at offset 400 and the Total label at 700 make end 760, so
                // str_copy is the 360 characters starting at 400.
                string str_copy = html_part.Substring(index, end - index);

                // Finds the first "Monocrom" in the slice, then skips the full length of the mono
                // label. The value cell is hit only when the label on the page has that same
                // length.
                index = str_copy.IndexOf("Monocrom") + "Monocrom?tica</p></td><td><p>".Length;
                end = str_copy.IndexOf("</p></td>", index);
                // Spaces and any '>' characters are removed before conversion, so " 1 050" and
                // ">1050" both become 1050.
                string totalMono = str_copy.Substring(index, end - index).Replace(" ", "").Replace(">", "");

                // Searched from the start of str_copy, so this is the same first Total that fixed
                // the slice's end.
                index = str_copy.IndexOf("Total</p></td><td><p>") + "Total</p></td><td><p>".Length;
                end = str_copy.IndexOf("</p></td>", index);
                string total = str_copy.Substring(index, end - index).Replace(" ", "");

                local_counter = new Counter(CounterType.PrintedTotal);
                local_counter.Total = Convert.ToInt32(total);
                local_counter.Mono = Convert.ToInt32(totalMono);
                // Color is derived, not read. Total 500 with Mono 420 gives Color 80. If Mono
                // exceeds Total, the negative difference is stored as is.
                local_counter.Color = local_counter.Total - local_counter.Mono;

                // Only Total is tested, so a block whose Total is 0 is dropped even when Mono
                // parsed.
                if (local_counter.Total > 0)
                    counterList.Add(local_counter);
            }
            catch (Exception exp)
            { }
            #endregion

            #region Paginas Copiadas
            try
            {
                // This block reads the Fax section and fills FaxPageTotal. Its mono label is
                // matched by the stem before the accented letter.
                index = html_part.IndexOf("<b>Fax</b></p></td><td><p>");
                // Sized the same way as the print block: 60 characters past the first Total label
                // after the Fax heading.
                end = html_part.IndexOf("Total</p></td><td><p>", index) + 60;
                string str_copy = html_part.Substring(index, end - index);

                // This skip label has the same character count as the one in the print block, so
                // both land the same distance after "Monocrom".
                index = str_copy.IndexOf("Monocrom") + "Monocromatica</p></td><td><p>".Length;
                end = str_copy.IndexOf("</p></td>", index);
                string totalMono = str_copy.Substring(index, end - index).Replace(" ", "").Replace(">", "");

                index = str_copy.IndexOf("Total</p></td><td><p>") + "Total</p></td><td><p>".Length;
                end = str_copy.IndexOf("</p></td>", index);
                string total = str_copy.Substring(index, end - index).Replace(" ", "");

                local_counter = new Counter(CounterType.FaxPageTotal);
                local_counter.Total = Convert.ToInt32(total);
                local_counter.Mono = Convert.ToInt32(totalMono);
                // Example: a fax Total of 30 with Mono 30 gives Color 0, and the counter is still
                // kept because only Total is tested.
                local_counter.Color = local_counter.Total - local_counter.Mono;

                if (local_counter.Total > 0)
                    counterList.Add(local_counter);
            }
            catch (Exception exp)
            { }
            #endregion

            #region Paginas Copia
            try
            {
                // The copy heading is matched by its last letters plus the closing tags. The first
                // such heading inside html_part is used.
                index = html_part.IndexOf("pia</b></p></td><td><p>");
                end = html_part.IndexOf("Total</p></td><td><p>", index) + 60;
                // The copy slice is held in str_fax and read exactly like the print and fax
                // slices.
                string str_fax = html_part.Substring(index, end - index);

                index = str_fax.IndexOf("Monocrom") + "Monocromatica</p></td><td><p>".Length;
                end = str_fax.IndexOf("</p></td>", index);
                string totalMono = str_fax.Substring(index, end - index).Replace(" ", "").Replace(">", "");

                index = str_fax.IndexOf("Total</p></td><td><p>") + "Total</p></td><td><p>".Length;
                end = str_fax.IndexOf("</p></td>", index);
                string total = str_fax.Substring(index, end - index).Replace(" ", "");


                // Same derivation: a copy Total of 250 with Mono 240 gives Color 10.
                local_counter = new Counter(CounterType.CopyPageTotal);
                local_counter.Total = Convert.ToInt32(total);
                local_counter.Mono = Convert.ToInt32(totalMono);
                local_counter.Color = local_counter.Total - local_counter.Mono;

                if (local_counter.Total > 0)
                    counterList.Add(local_counter);
            }
            catch (Exception exp)
            { }
            #endregion

            // Empty strings stand for "section not found". The color string is passed to
            // CountersWebParser empty when the color section is absent.
            String html_partMono = "";
            String html_partColor = "";
            try
            {

                #region Folhas Impressas e Copiadas
                // Finds the mono sides heading by the tail of its label, case-insensitively. The
                // slice stops at the first "total" after it, so it holds the per-paper rows above
                // the Total row.
                index = html_part.ToLower().IndexOf("ticos impressos</b></p></td><td><p>");
                end = html_part.ToLower().IndexOf("total", index);
                html_partMono = html_part.Substring(index, end - index);
                // The color section is optional. Without its heading, IndexOf with start -1
                // throws, this inner catch keeps html_partColor empty, and parsing goes on
                // mono-only.
                try
                {
                    index = html_part.ToLower().IndexOf("lados coloridos impressos</b></p></td><td><p>");
                    end = html_part.ToLower().IndexOf("total", index);
                    html_partColor = html_part.Substring(index, end - index);
                }
                catch (Exception exp)
                { }
                #endregion
            }
            catch (Exception exp)
            {
                // Without a mono sides section the method returns here, so duplex and scan usage
                // are not read for this page.
                return counterList;
            }

            #region Analise Contadores de Impressos

            // The per-size counters for this language come from CountersWebParser, and whatever it
            // returns is appended. The call is not in a try, so an exception from it leaves this
            // method and LoadCountersList.
            LexmarkWebParser.CountersWebParser countersParser = new LexmarkWebParser.CountersWebParser();
            counterList.AddRange(countersParser.ParseCounters(html_partMono, html_partColor));
            #endregion


            #region Duplex

            try
            {
                // Duplex reads the full html, not html_part. The chain finds the media sheet
                // heading, then the row ending "ginas usadas" after it, then that row's value
                // cell. The +16 skips "</p></td><td><p>", which is 16 characters.
                index = html.ToLower().IndexOf("contagem folhas de m");
                index = html.ToLower().IndexOf("ginas usadas", index);
                index = html.ToLower().IndexOf("</p></td><td><p>", index) + 16;
                end = html.ToLower().IndexOf("</p></td>", index);
                // The value is cut from html using offsets found in the lowercased copy; equal
                // lengths keep the two aligned.
                int impressas = Convert.ToInt32(html.Substring(index, end - index).Replace(" ", ""));

                // The sides value is taken from the first "lados selecionados" anywhere in the
                // page, searched from the start rather than after the sheet row.
                index = html.ToLower().IndexOf("lados selecionados");
                index = html.ToLower().IndexOf("</p></td><td><p>", index) + 16;
                end = html.ToLower().IndexOf("</p></td>", index);
                int lados = Convert.ToInt32(html.Substring(index, end - index).Replace(" ", ""));

                // Duplex pages are (sides − sheets) × 2. For example, 1000 sides over 800 sheets
                // gives (1000 − 800) × 2 = 400. Equal or fewer sides throws, and the empty catch
                // leaves duplex out of the list.
                if (lados > impressas)
                {
                    local_counter = new Counter(CounterType.CounterPagesDuplex);
                    local_counter.Total = (lados - impressas) * 2;

                    if (local_counter.Total > 0)
                        counterList.Add(local_counter);
                }
                else
                {
                    throw new Exception("Valores inválidos para calculo de contador duplex.");
                }
            }
            catch (Exception exp)
            { }
            #endregion

            #region Uso de Scan

            // Shared start text for the scan usage section. Every call below gets the full page,
            // this start text, a row label, a counter type, two false flags and counterList; no
            // return value is used.
            string txtSubStart = "uso de digitaliza";

            // Row label "pia" with CounterScanTotalByCopy.
            getCounterInHtmlWhere(html, txtSubStart, "pia", CounterType.CounterScanTotalByCopy, false, false, counterList);
            // Row label "fax" with CounterScanTotalByFax.
            getCounterInHtmlWhere(html, txtSubStart, "fax", CounterType.CounterScanTotalByFax, false, false, counterList);
            // This call and the two after it pass the same counter type, CounterScanTotalByEmail,
            // each with a different row label: "rede", "usb direta" and "local".
            getCounterInHtmlWhere(html, txtSubStart, "rede", CounterType.CounterScanTotalByEmail, false, false, counterList);
            getCounterInHtmlWhere(html, txtSubStart, "usb direta", CounterType.CounterScanTotalByEmail, false, false, counterList);
            getCounterInHtmlWhere(html, txtSubStart, "local", CounterType.CounterScanTotalByEmail, false, false, counterList);

            #endregion

            // The list holds counters in the order their sections were read: side count, print,
            // fax, copy, per-size, duplex, then scan.
            return counterList;
        }

        /// <summary>
        /// English parser. The opening slice is not guarded, so a page without the "Media Side
        /// Count" heading throws out of this method and out of LoadCountersList. After the print,
        /// fax and copy totals, it reads the mono and color sides sections itself. From them it
        /// builds one counter each for A3, A4, A5, Legal, Executive and Letter, then reads duplex
        /// and scan total.
        /// </summary>
        private List<Counter> GetCountersListHtmlParserInEnglish(string html)
        {
            List<Counter> counterList = new List<Counter>();
            // Case-sensitive search for the heading. The end search on the next line uses the
            // lowercased page, and equal string lengths keep the offsets in step.
            int index = html.IndexOf("<b>Media Side Count</b></p></td><td><p>");
            // If the heading is absent, index is -1 and IndexOf with start -1 throws
            // ArgumentOutOfRangeException here, outside any try.
            int end = html.ToLower().IndexOf("</table>", index);

            // html_part covers the media side count table up to its "</table>". It holds the
            // picked sides value, the print, fax and copy blocks, and both sides-printed sections.
            string html_part = html.Substring(index, end - index);
            Counter local_counter = new Counter();

            #region Paginas Impressas Decalque
            try
            {


                // Picked Sides becomes the black-and-white printed counter. Its own try lets the
                // later blocks run even when this value cannot be read.
                index = html_part.IndexOf("Picked Sides</p></td><td><p>") + "Picked Sides</p></td><td><p>".Length;
                end = html_part.IndexOf("</p></td>", index);
                // Spaces and '>' are removed before conversion, so " 4 210" becomes 4210.
                string totalBW = html_part.Substring(index, end - index).Replace(" ", "").Replace(">", "");

                local_counter = new Counter(CounterType.CounterBlackAndWhitePrinted);
                local_counter.Total = Convert.ToInt32(totalBW);

                if (local_counter.Total > 0)
                    counterList.Add(local_counter);
            }
            catch (Exception exp)
            { }
            #endregion

            #region Paginas Impressas

            try
            {
                index = html_part.IndexOf("<b>Print</b></p></td><td><p>");
                // The slice ends 60 characters past the print Total label so the total's value
                // cell is included. If html_part has fewer than 60 characters left after that
                // label, Substring throws and the counter is skipped.
                end = html_part.IndexOf("Total</p></td><td><p>", index) + 60;
                string str_copy = html_part.Substring(index, end - index);

                // The mono row is matched by its full label, so index lands straight on the value
                // cell.
                index = str_copy.IndexOf("Mono</p></td><td><p>") + "Mono</p></td><td><p>".Length;
                end = str_copy.IndexOf("</p></td>", index);
                string totalMono = str_copy.Substring(index, end - index).Replace(" ", "").Replace(">", "");

                index = str_copy.IndexOf("Total</p></td><td><p>") + "Total</p></td><td><p>".Length;
                end = str_copy.IndexOf("</p></td>", index);
                string total = str_copy.Substring(index, end - index).Replace(" ", "");

                local_counter = new Counter(CounterType.PrintedTotal);
                local_counter.Total = Convert.ToInt32(total);
                local_counter.Mono = Convert.ToInt32(totalMono);
                // Color = Total − Mono; for example, 900 − 750 = 150.
                local_counter.Color = local_counter.Total - local_counter.Mono;

                if (local_counter.Total > 0)
                    counterList.Add(local_counter);
            }
            catch (Exception exp)
            { }
            #endregion

            #region Paginas Copiadas
            try
            {
                index = html_part.IndexOf("<b>Fax</b></p></td><td><p>");
                // Fax block: bounded by the first Total after the Fax heading, and read exactly
                // like the print block.
                end = html_part.IndexOf("Total</p></td><td><p>", index) + 60;
                string str_copy = html_part.Substring(index, end - index);

                index = str_copy.IndexOf("Mono</p></td><td><p>") + "Mono</p></td><td><p>".Length;
                end = str_copy.IndexOf("</p></td>", index);
                string totalMono = str_copy.Substring(index, end - index).Replace(" ", "").Replace(">", "");

                index = str_copy.IndexOf("Total</p></td><td><p>") + "Total</p></td><td><p>".Length;
                end = str_copy.IndexOf("</p></td>", index);
                string total = str_copy.Substring(index, end - index).Replace(" ", "");

                local_counter = new Counter(CounterType.FaxPageTotal);
                local_counter.Total = Convert.ToInt32(total);
                local_counter.Mono = Convert.ToInt32(totalMono);
                // Fax Color is also derived; a fax Total of 60 with Mono 60 gives 0.
                local_counter.Color = local_counter.Total - local_counter.Mono;

                if (local_counter.Total > 0)
                    counterList.Add(local_counter);
            }
            catch (Exception exp)
            { }
            #endregion

            #region Paginas Copia
            try
            {
                index = html_part.IndexOf("<b>Copy</b></p></td><td><p>");
                // Copy block: bounded by 60 characters past its first Total label, the same as the
                // other two blocks.
                end = html_part.IndexOf("Total</p></td><td><p>", index) + 60;
                string str_fax = html_part.Substring(index, end - index);

                index = str_fax.IndexOf("Mono</p></td><td><p>") + "Mono</p></td><td><p>".Length;
                end = str_fax.IndexOf("</p></td>", index);
                string totalMono = str_fax.Substring(index, end - index).Replace(" ", "").Replace(">", "");

                index = str_fax.IndexOf("Total</p></td><td><p>") + "Total</p></td><td><p>".Length;
                end = str_fax.IndexOf("</p></td>", index);
                string total = str_fax.Substring(index, end - index).Replace(" ", "");


                local_counter = new Counter(CounterType.CopyPageTotal);
                local_counter.Total = Convert.ToInt32(total);
                local_counter.Mono = Convert.ToInt32(totalMono);
                // Copy Total 2000 with Mono 1800 gives Color 200.
                local_counter.Color = local_counter.Total - local_counter.Mono;

                if (local_counter.Total > 0)
                    counterList.Add(local_counter);
            }
            catch (Exception exp)
            { }
            #endregion

            // Empty strings mean "section not read". Each paper-size block compares the color
            // string to "" to choose between a mono-only total and a mono-plus-color total.
            string _html_MonoSheetSidesPrinted = "";
            string _html_ColorSheetSidesPrinted = "";
            try
            {
                #region Folhas Impressas e Copiadas
                // Mono sides section: runs from its heading to the first "Total" after it, so it
                // holds the per-size rows but not the section's own Total row. The search is
                // case-sensitive here, unlike in the Portuguese parser.
                index = html_part.IndexOf("Mono Sides Printed</b></p></td><td><p>");
                end = html_part.IndexOf("Total", index);
                _html_MonoSheetSidesPrinted = html_part.Substring(index, end - index);
                try
                {
                    // Without the color heading, IndexOf gets start -1 and throws; the inner catch
                    // leaves the color string empty.
                    index = html_part.IndexOf("Color Sides Printed</b></p></td><td><p>");
                    end = html_part.IndexOf("Total", index);
                    _html_ColorSheetSidesPrinted = html_part.Substring(index, end - index);
                }
                catch (Exception exp) // Se a impressora não possuir função colorida.
                { }

                #endregion
            }
            catch (Exception exp) //Se nenhuma impresão tiver sido feita.
            {
                // Returning here skips all paper-size counters, duplex and scan total.
                return counterList;
            }


            #region Analise Contadores de Impressos

            #region A3

            try
            {
                // A3 starts from the Plain Paper row. This read is required: if it fails, the
                // outer catch drops the whole A3 counter.
                index = _html_MonoSheetSidesPrinted.IndexOf("A3-Plain Paper</p></td><td><p>") + "A3-Plain Paper</p></td><td><p>".Length;
                end = _html_MonoSheetSidesPrinted.IndexOf("</p></td>", index);
                string temp_Mono = _html_MonoSheetSidesPrinted.Substring(index, end - index).Replace(" ", "");
                // The counter exists only once the plain paper value has been sliced. Its Total is
                // filled at the end of the block.
                local_counter = new Counter(CounterType.PrintedTotalA3);
                local_counter.Mono = Convert.ToInt32(temp_Mono);

                #region TESTEthis
                try
                {
                    // Optional rows each have their own try, so an unreadable row leaves Mono as
                    // it was. Example: plain 300, Custom Type 6 12 and Custom Type 2 unreadable
                    // give Mono 312.
                    index = _html_MonoSheetSidesPrinted.IndexOf("A3-Custom Type 6</p></td><td><p>") + "A3-Custom Type 6</p></td><td><p>".Length;
                    end = _html_MonoSheetSidesPrinted.IndexOf("</p></td>", index);
                    temp_Mono = _html_MonoSheetSidesPrinted.Substring(index, end - index).Replace(" ", "");
                    local_counter.Mono += Convert.ToInt32(temp_Mono);
                }
                catch (Exception exp)
                { }
                try
                {
                    index = _html_MonoSheetSidesPrinted.IndexOf("A3-Custom Type 2</p></td><td><p>") + "A3-Custom Type 2</p></td><td><p>".Length;
                    end = _html_MonoSheetSidesPrinted.IndexOf("</p></td>", index);
                    temp_Mono = _html_MonoSheetSidesPrinted.Substring(index, end - index).Replace(" ", "");
                    local_counter.Mono += Convert.ToInt32(temp_Mono);
                }
                catch (Exception exp)
                { }
                #endregion

                // The color branch runs only when the color section was found. The plain paper
                // color read inside it has no try of its own, so a failure there drops the A3
                // counter, mono value included.
                if (_html_ColorSheetSidesPrinted != "")
                {
                    index = _html_ColorSheetSidesPrinted.IndexOf("A3-Plain Paper</p></td><td><p>") + "A3-Plain Paper</p></td><td><p>".Length;
                    end = _html_ColorSheetSidesPrinted.IndexOf("</p></td>", index);
                    temp_Mono = _html_ColorSheetSidesPrinted.Substring(index, end - index).Replace(" ", "");
                    // Color is set, not added to, so it starts from the plain paper row; the
                    // custom rows below then add to it.
                    local_counter.Color = Convert.ToInt32(temp_Mono);


                    #region TESTEthis
                    try
                    {
                        index = _html_ColorSheetSidesPrinted.IndexOf("A3-Custom Type 6</p></td><td><p>") + "A3-Custom Type 6</p></td><td><p>".Length;
                        end = _html_ColorSheetSidesPrinted.IndexOf("</p></td>", index);
                        temp_Mono = _html_ColorSheetSidesPrinted.Substring(index, end - index).Replace(" ", "");
                        local_counter.Color += Convert.ToInt32(temp_Mono);
                    }
                    catch (Exception exp)
                    { }
                    try
                    {
                        index = _html_ColorSheetSidesPrinted.IndexOf("A3-Custom Type 2</p></td><td><p>") + "A3-Custom Type 2</p></td><td><p>".Length;
                        end = _html_ColorSheetSidesPrinted.IndexOf("</p></td>", index);
                        temp_Mono = _html_ColorSheetSidesPrinted.Substring(index, end - index).Replace(" ", "");
                        local_counter.Color += Convert.ToInt32(temp_Mono);
                    }
                    catch (Exception exp)
                    { }
                    #endregion

                    // Example: Mono 312 and Color 40 give Total 352.
                    local_counter.Total = local_counter.Mono + local_counter.Color;
                }
                else
                {
                    // On a page without a color section, Total equals Mono and Color keeps
                    // Counter's initial value.
                    local_counter.Total = local_counter.Mono;
                }
                // An A3 counter whose rows all read 0 has Total 0 and is not added.
                if (local_counter.Total > 0)
                    counterList.Add(local_counter);

            }
            catch (Exception exp)
            {
            }
            #endregion

            #region A4

            try
            {
                // A4 reads three optional rows besides Plain Paper: Custom Type 6, Custom Type 2
                // and Card Stock. It reads them for both mono and color.
                index = _html_MonoSheetSidesPrinted.IndexOf("A4-Plain Paper</p></td><td><p>") + "A4-Plain Paper</p></td><td><p>".Length;
                end = _html_MonoSheetSidesPrinted.IndexOf("</p></td>", index);
                string temp_Mono = _html_MonoSheetSidesPrinted.Substring(index, end - index).Replace(" ", "");
                local_counter = new Counter(CounterType.PrintedTotalA4);
                local_counter.Mono = Convert.ToInt32(temp_Mono);

                #region TESTEthis
                try
                {
                    index = _html_MonoSheetSidesPrinted.IndexOf("A4-Custom Type 6</p></td><td><p>") + "A4-Custom Type 6</p></td><td><p>".Length;
                    end = _html_MonoSheetSidesPrinted.IndexOf("</p></td>", index);
                    temp_Mono = _html_MonoSheetSidesPrinted.Substring(index, end - index).Replace(" ", "");
                    local_counter.Mono += Convert.ToInt32(temp_Mono);
                }
                catch (Exception exp)
                { }
                try
                {
                    index = _html_MonoSheetSidesPrinted.IndexOf("A4-Custom Type 2</p></td><td><p>") + "A4-Custom Type 2</p></td><td><p>".Length;
                    end = _html_MonoSheetSidesPrinted.IndexOf("</p></td>", index);
                    temp_Mono = _html_MonoSheetSidesPrinted.Substring(index, end - index).Replace(" ", "");
                    local_counter.Mono += Convert.ToInt32(temp_Mono);
                }
                catch (Exception exp)
                { }
                try
                {
                    // Example: plain 1200, Custom Type 6 0, Custom Type 2 15 and Card Stock 8 give
                    // Mono 1223.
                    index = _html_MonoSheetSidesPrinted.IndexOf("A4-Card Stock</p></td><td><p>") + "A4-Card Stock</p></td><td><p>".Length;
                    end = _html_MonoSheetSidesPrinted.IndexOf("</p></td>", index);
                    temp_Mono = _html_MonoSheetSidesPrinted.Substring(index, end - index).Replace(" ", "");
                    local_counter.Mono += Convert.ToInt32(temp_Mono);
                }
                catch (Exception exp)
                { }
                #endregion

                // Same choice as A3: the color rows are read only when the color section exists.
                if (_html_ColorSheetSidesPrinted != "")
                {
                    index = _html_ColorSheetSidesPrinted.IndexOf("A4-Plain Paper</p></td><td><p>") + "A4-Plain Paper</p></td><td><p>".Length;
                    end = _html_ColorSheetSidesPrinted.IndexOf("</p></td>", index);
                    temp_Mono = _html_ColorSheetSidesPrinted.Substring(index, end - index).Replace(" ", "");
                    local_counter.Color = Convert.ToInt32(temp_Mono);

                    #region TESTEthis
                    try
                    {
                        index = _html_ColorSheetSidesPrinted.IndexOf("A4-Custom Type 6</p></td><td><p>") + "A4-Custom Type 6</p></td><td><p>".Length;
                        end = _html_ColorSheetSidesPrinted.IndexOf("</p></td>", index);
                        temp_Mono = _html_ColorSheetSidesPrinted.Substring(index, end - index).Replace(" ", "");
                        local_counter.Color += Convert.ToInt32(temp_Mono);
                    }
                    catch (Exception exp)
                    { }
                    try
                    {
                        index = _html_ColorSheetSidesPrinted.IndexOf("A4-Custom Type 2</p></td><td><p>") + "A4-Custom Type 2</p></td><td><p>".Length;
                        end = _html_ColorSheetSidesPrinted.IndexOf("</p></td>", index);
                        temp_Mono = _html_ColorSheetSidesPrinted.Substring(index, end - index).Replace(" ", "");
                        local_counter.Color += Convert.ToInt32(temp_Mono);
                    }
                    catch (Exception exp)
                    { }
                    try
                    {
                        index = _html_ColorSheetSidesPrinted.IndexOf("A4-Card Stock</p></td><td><p>") + "A4-Card Stock</p></td><td><p>".Length;
                        end = _html_ColorSheetSidesPrinted.IndexOf("</p></td>", index);
                        temp_Mono = _html_ColorSheetSidesPrinted.Substring(index, end - index).Replace(" ", "");
                        local_counter.Color += Convert.ToInt32(temp_Mono);
                    }
                    catch (Exception exp)
                    { }
                    #endregion
                    // Example: Mono 1223 and Color 77 give Total 1300.
                    local_counter.Total = local_counter.Mono + local_counter.Color;
                }
                else
                {
                    local_counter.Total = local_counter.Mono;
                }

                if (local_counter.Total > 0)
                    counterList.Add(local_counter);

            }
            catch (Exception exp)
            {
            }
            #endregion

            #region A5

            try
            {
                // A5 mono adds only Custom Type 6 to Plain Paper, while the A5 color branch below
                // adds both Custom Type 6 and Custom Type 2.
                index = _html_MonoSheetSidesPrinted.IndexOf("A5-Plain Paper</p></td><td><p>") + "A5-Plain Paper</p></td><td><p>".Length;
                end = _html_MonoSheetSidesPrinted.IndexOf("</p></td>", index);
                string temp_Mono = _html_MonoSheetSidesPrinted.Substring(index, end - index).Replace(" ", "");
                local_counter = new Counter(CounterType.PrintedTotalA5);
                local_counter.Mono = Convert.ToInt32(temp_Mono);

                #region TESTEthis
                try
                {
                    index = _html_MonoSheetSidesPrinted.IndexOf("A5-Custom Type 6</p></td><td><p>") + "A5-Custom Type 6</p></td><td><p>".Length;
                    end = _html_MonoSheetSidesPrinted.IndexOf("</p></td>", index);
                    temp_Mono = _html_MonoSheetSidesPrinted.Substring(index, end - index).Replace(" ", "");
                    local_counter.Mono += Convert.ToInt32(temp_Mono);
                }
                catch (Exception exp)
                { }
                #endregion

                if (_html_ColorSheetSidesPrinted != "")
                {
                    index = _html_ColorSheetSidesPrinted.IndexOf("A5-Plain Paper</p></td><td><p>") + "A5-Plain Paper</p></td><td><p>".Length;
                    end = _html_ColorSheetSidesPrinted.IndexOf("</p></td>", index);
                    temp_Mono = _html_ColorSheetSidesPrinted.Substring(index, end - index).Replace(" ", "");
                    local_counter.Color = Convert.ToInt32(temp_Mono);


                    #region TESTEthis
                    try
                    {
                        index = _html_ColorSheetSidesPrinted.IndexOf("A5-Custom Type 6</p></td><td><p>") + "A5-Custom Type 6</p></td><td><p>".Length;
                        end = _html_ColorSheetSidesPrinted.IndexOf("</p></td>", index);
                        temp_Mono = _html_ColorSheetSidesPrinted.Substring(index, end - index).Replace(" ", "");
                        local_counter.Color += Convert.ToInt32(temp_Mono);
                    }
                    catch (Exception exp)
                    { }
                    // This Custom Type 2 read exists only on the color side of the A5 block.
                    try
                    {
                        index = _html_ColorSheetSidesPrinted.IndexOf("A5-Custom Type 2</p></td><td><p>") + "A5-Custom Type 2</p></td><td><p>".Length;
                        end = _html_ColorSheetSidesPrinted.IndexOf("</p></td>", index);
                        temp_Mono = _html_ColorSheetSidesPrinted.Substring(index, end - index).Replace(" ", "");
                        local_counter.Color += Convert.ToInt32(temp_Mono);
                    }
                    catch (Exception exp)
                    { }
                    #endregion
                    local_counter.Total = local_counter.Mono + local_counter.Color;
                }
                else
                {
                    // With no color section, an A5 Mono of 0 gives Total 0, and the counter is
                    // dropped.
                    local_counter.Total = local_counter.Mono;

                }
                if (local_counter.Total > 0)
                    counterList.Add(local_counter);
            }
            catch (Exception exp)
            {
            }
            #endregion

            #region Legal

            try
            {
                // Legal reads Plain Paper plus Custom Type 6, for mono and then for color.
                index = _html_MonoSheetSidesPrinted.IndexOf("Legal-Plain Paper</p></td><td><p>") + "Legal-Plain Paper</p></td><td><p>".Length;
                end = _html_MonoSheetSidesPrinted.IndexOf("</p></td>", index);
                string temp_Mono = _html_MonoSheetSidesPrinted.Substring(index, end - index).Replace(" ", "");
                local_counter = new Counter(CounterType.PrintedTotalLegal);
                local_counter.Mono = Convert.ToInt32(temp_Mono);

                #region TESTEthis
                try
                {
                    index = _html_MonoSheetSidesPrinted.IndexOf("Legal-Custom Type 6</p></td><td><p>") + "Legal-Custom Type 6</p></td><td><p>".Length;
                    end = _html_MonoSheetSidesPrinted.IndexOf("</p></td>", index);
                    temp_Mono = _html_MonoSheetSidesPrinted.Substring(index, end - index).Replace(" ", "");
                    local_counter.Mono += Convert.ToInt32(temp_Mono);
                }
                catch (Exception exp)
                { }
                #endregion

                if (_html_ColorSheetSidesPrinted != "")
                {
                    index = _html_ColorSheetSidesPrinted.IndexOf("Legal-Plain Paper</p></td><td><p>") + "Legal-Plain Paper</p></td><td><p>".Length;
                    end = _html_ColorSheetSidesPrinted.IndexOf("</p></td>", index);
                    temp_Mono = _html_ColorSheetSidesPrinted.Substring(index, end - index).Replace(" ", "");
                    // A failure on this color plain paper read leaves the Legal block through its
                    // outer catch, so no Legal counter is added.
                    local_counter.Color = Convert.ToInt32(temp_Mono);

                    #region TESTEthis
                    try
                    {
                        index = _html_ColorSheetSidesPrinted.IndexOf("Legal-Custom Type 6</p></td><td><p>") + "Legal-Custom Type 6</p></td><td><p>".Length;
                        end = _html_ColorSheetSidesPrinted.IndexOf("</p></td>", index);
                        temp_Mono = _html_ColorSheetSidesPrinted.Substring(index, end - index).Replace(" ", "");
                        local_counter.Color += Convert.ToInt32(temp_Mono);
                    }
                    catch (Exception exp)
                    { }
                    #endregion
                    local_counter.Total = local_counter.Mono + local_counter.Color;
                }
                else
                {
                    local_counter.Total = local_counter.Mono;
                }
                if (local_counter.Total > 0)
                    counterList.Add(local_counter);

            }
            catch (Exception exp)
            {
            }
            #endregion

            #region Executive

            try
            {
                // Executive follows the Legal pattern: Plain Paper plus Custom Type 6 for each
                // color mode.
                index = _html_MonoSheetSidesPrinted.IndexOf("Executive-Plain Paper</p></td><td><p>") + "Executive-Plain Paper</p></td><td><p>".Length;
                end = _html_MonoSheetSidesPrinted.IndexOf("</p></td>", index);
                string temp_Mono = _html_MonoSheetSidesPrinted.Substring(index, end - index).Replace(" ", "");
                local_counter = new Counter(CounterType.PrintedTotalExecutive);
                local_counter.Mono = Convert.ToInt32(temp_Mono);

                #region TESTEthis
                try
                {
                    index = _html_MonoSheetSidesPrinted.IndexOf("Executive-Custom Type 6</p></td><td><p>") + "Executive-Custom Type 6</p></td><td><p>".Length;
                    end = _html_MonoSheetSidesPrinted.IndexOf("</p></td>", index);
                    temp_Mono = _html_MonoSheetSidesPrinted.Substring(index, end - index).Replace(" ", "");
                    local_counter.Mono += Convert.ToInt32(temp_Mono);
                }
                catch (Exception exp)
                { }
                #endregion

                if (_html_ColorSheetSidesPrinted != "")
                {
                    index = _html_ColorSheetSidesPrinted.IndexOf("Executive-Plain Paper</p></td><td><p>") + "Executive-Plain Paper</p></td><td><p>".Length;
                    end = _html_ColorSheetSidesPrinted.IndexOf("</p></td>", index);
                    temp_Mono = _html_ColorSheetSidesPrinted.Substring(index, end - index).Replace(" ", "");
                    local_counter.Color = Convert.ToInt32(temp_Mono);

                    #region TESTEthis
                    try
                    {
                        index = _html_ColorSheetSidesPrinted.IndexOf("Executive-Custom Type 6</p></td><td><p>") + "Executive-Custom Type 6</p></td><td><p>".Length;
                        end = _html_ColorSheetSidesPrinted.IndexOf("</p></td>", index);
                        temp_Mono = _html_ColorSheetSidesPrinted.Substring(index, end - index).Replace(" ", "");
                        local_counter.Color += Convert.ToInt32(temp_Mono);
                    }
                    catch (Exception exp)
                    { }
                    #endregion
                    local_counter.Total = local_counter.Mono + local_counter.Color;
                }
                else
                {
                    local_counter.Total = local_counter.Mono;
                }
                if (local_counter.Total > 0)
                    counterList.Add(local_counter);

            }
            catch (Exception exp)
            {
            }
            #endregion

            #region Letter

            try
            {
                // Letter follows the same pattern: Plain Paper plus Custom Type 6 for mono and
                // color.
                index = _html_MonoSheetSidesPrinted.IndexOf("Letter-Plain Paper</p></td><td><p>") + "Letter-Plain Paper</p></td><td><p>".Length;
                end = _html_MonoSheetSidesPrinted.IndexOf("</p></td>", index);
                string temp_Mono = _html_MonoSheetSidesPrinted.Substring(index, end - index).Replace(" ", "");

                local_counter = new Counter(CounterType.PrintedTotalLetter);
                local_counter.Mono = Convert.ToInt32(temp_Mono);

                #region TESTEthis
                try
                {
                    index = _html_MonoSheetSidesPrinted.IndexOf("Letter-Custom Type 6</p></td><td><p>") + "Letter-Custom Type 6</p></td><td><p>".Length;
                    end = _html_MonoSheetSidesPrinted.IndexOf("</p></td>", index);
                    temp_Mono = _html_MonoSheetSidesPrinted.Substring(index, end - index).Replace(" ", "");
                    local_counter.Mono += Convert.ToInt32(temp_Mono);
                }
                catch (Exception exp)
                { }
                #endregion

                if (_html_ColorSheetSidesPrinted != "")
                {
                    index = _html_ColorSheetSidesPrinted.IndexOf("Letter-Plain Paper</p></td><td><p>") + "Letter-Plain Paper</p></td><td><p>".Length;
                    end = _html_ColorSheetSidesPrinted.IndexOf("</p></td>", index);
                    temp_Mono = _html_ColorSheetSidesPrinted.Substring(index, end - index).Replace(" ", "");
                    local_counter.Color = Convert.ToInt32(temp_Mono);

                    #region TESTEthis
                    try
                    {
                        index = _html_ColorSheetSidesPrinted.IndexOf("Letter-Custom Type 6</p></td><td><p>") + "Letter-Custom Type 6</p></td><td><p>".Length;
                        end = _html_ColorSheetSidesPrinted.IndexOf("</p></td>", index);
                        temp_Mono = _html_ColorSheetSidesPrinted.Substring(index, end - index).Replace(" ", "");
                        local_counter.Color += Convert.ToInt32(temp_Mono);
                    }
                    catch (Exception exp)
                    { }
                    #endregion
                    // Example: Letter Mono 40 and Color 5 give Total 45.
                    local_counter.Total = local_counter.Mono + local_counter.Color;
                }
                else
                {
                    local_counter.Total = local_counter.Mono;
                }
                if (local_counter.Total > 0)
                    counterList.Add(local_counter);
            }
            catch (Exception exp)
            {
            }
            #endregion
            #endregion

            #region Duplex
            try
            {
                // Duplex reads the full page case-insensitively. It finds the "media sheet count"
                // heading, then the first "picked sheets" after it, then that row's value cell.
                // The +16 skips the 16-character "</p></td><td><p>".
                index = html.ToLower().IndexOf("media sheet count");
                index = html.ToLower().IndexOf("picked sheets", index);
                index = html.ToLower().IndexOf("</p></td><td><p>", index) + 16;
                end = html.ToLower().IndexOf("</p></td>", index);
                int impressas = Convert.ToInt32(html.Substring(index, end - index).Replace(" ", ""));

                // Sides are taken from the first "picked sides" anywhere in the page. That is the
                // same label that fed the black-and-white counter.
                index = html.ToLower().IndexOf("picked sides");
                index = html.ToLower().IndexOf("</p></td><td><p>", index) + 16;
                end = html.ToLower().IndexOf("</p></td>", index);
                int lados = Convert.ToInt32(html.Substring(index, end - index).Replace(" ", ""));

                // Example: 5000 sides over 3000 sheets gives (5000 − 3000) × 2 = 4000 duplex
                // pages.
                if (lados > impressas)
                {
                    local_counter = new Counter(CounterType.CounterPagesDuplex);
                    local_counter.Total = (lados - impressas) * 2;

                    if (local_counter.Total > 0)
                        counterList.Add(local_counter);
                }
                else
                {
                    // Thrown only to reach the empty catch. When sides do not exceed sheets, for
                    // example 800 sides over 800 sheets, no duplex counter is added.
                    throw new Exception("Valores inválidos para calculo de contador duplex.");
                }
            }
            catch (Exception exp)
            { }
            #endregion

            #region Scan Total

            try
            {
                // Scan total is the value of the first "network" row after the "scan usage"
                // heading, found case-insensitively in the full page. It is the only scan counter
                // this parser produces.
                index = html.ToLower().IndexOf("scan usage");
                index = html.ToLower().IndexOf("network", index);
                index = html.ToLower().IndexOf("</p></td><td><p>", index) + 16;
                end = html.ToLower().IndexOf("</p></td>", index);
                string bws_scans = html.Substring(index, end - index).Replace(" ", "");

                local_counter = new Counter(CounterType.CounterScanTotal);
                local_counter.Total = Convert.ToInt32(bws_scans);

                if (local_counter.Total > 0)
                    counterList.Add(local_counter);
            }
            catch (Exception exp)
            { }
            #endregion

            return counterList;
        }

        /// <summary>
        /// Spanish parser with the same layout and rules as the English one, using Spanish labels.
        /// Its opening slice is likewise unguarded, so a page without the heading throws out of
        /// LoadCountersList.
        /// </summary>
        private List<Counter> GetCountersListHtmlParserInEspanol(string html)
        {
            List<Counter> counterList = new List<Counter>();
            // The heading is matched by its tail and is case-sensitive. If it is absent, the
            // IndexOf on the next line gets start -1 and throws.
            int index = html.IndexOf("mputo de caras del papel</b></p></td><td><p>");
            int end = html.ToLower().IndexOf("</table>", index);

            string html_part = html.Substring(index, end - index);
            Counter local_counter = new Counter();

            #region Paginas Impressas Decalque
            try
            {
                // The "Caras cargadas" value becomes the black-and-white printed counter, with
                // Total only.
                index = html_part.IndexOf("Caras cargadas</p></td><td><p>") + "Caras cargadas</p></td><td><p>".Length;
                end = html_part.IndexOf("</p></td>", index);
                string totalBW = html_part.Substring(index, end - index).Replace(" ", "").Replace(">", "");

                local_counter = new Counter(CounterType.CounterBlackAndWhitePrinted);
                local_counter.Total = Convert.ToInt32(totalBW);

                if (local_counter.Total > 0)
                    counterList.Add(local_counter);
            }
            catch (Exception exp)
            { }
            #endregion

            #region Paginas Impressas

            try
            {
                // Print block under the "Impresas" heading. It is bounded by 60 characters past
                // its first Total label.
                index = html_part.IndexOf("<b>Impresas</b></p></td><td><p>");
                end = html_part.IndexOf("Total</p></td><td><p>", index) + 60;
                string str_copy = html_part.Substring(index, end - index);

                index = str_copy.IndexOf("Mono</p></td><td><p>") + "Mono</p></td><td><p>".Length;
                end = str_copy.IndexOf("</p></td>", index);
                string totalMono = str_copy.Substring(index, end - index).Replace(" ", "").Replace(">", "");

                index = str_copy.IndexOf("Total</p></td><td><p>") + "Total</p></td><td><p>".Length;
                end = str_copy.IndexOf("</p></td>", index);
                string total = str_copy.Substring(index, end - index).Replace(" ", "");

                local_counter = new Counter(CounterType.PrintedTotal);
                local_counter.Total = Convert.ToInt32(total);
                local_counter.Mono = Convert.ToInt32(totalMono);
                // Example: Total 700 with Mono 650 gives Color 50.
                local_counter.Color = local_counter.Total - local_counter.Mono;

                if (local_counter.Total > 0)
                    counterList.Add(local_counter);
            }
            catch (Exception exp)
            { }
            #endregion

            #region Paginas Copiadas
            try
            {
                // Fax block, read like the print block.
                index = html_part.IndexOf("<b>Fax</b></p></td><td><p>");
                end = html_part.IndexOf("Total</p></td><td><p>", index) + 60;
                string str_copy = html_part.Substring(index, end - index);

                index = str_copy.IndexOf("Mono</p></td><td><p>") + "Mono</p></td><td><p>".Length;
                end = str_copy.IndexOf("</p></td>", index);
                string totalMono = str_copy.Substring(index, end - index).Replace(" ", "").Replace(">", "");

                index = str_copy.IndexOf("Total</p></td><td><p>") + "Total</p></td><td><p>".Length;
                end = str_copy.IndexOf("</p></td>", index);
                string total = str_copy.Substring(index, end - index).Replace(" ", "");

                local_counter = new Counter(CounterType.FaxPageTotal);
                local_counter.Total = Convert.ToInt32(total);
                local_counter.Mono = Convert.ToInt32(totalMono);
                local_counter.Color = local_counter.Total - local_counter.Mono;

                if (local_counter.Total > 0)
                    counterList.Add(local_counter);
            }
            catch (Exception exp)
            { }
            #endregion

            #region Paginas Copia
            try
            {
                // Copy block under the "Copia" heading; its result becomes CopyPageTotal.
                index = html_part.IndexOf("<b>Copia</b></p></td><td><p>");
                end = html_part.IndexOf("Total</p></td><td><p>", index) + 60;
                string str_fax = html_part.Substring(index, end - index);

                index = str_fax.IndexOf("Mono</p></td><td><p>") + "Mono</p></td><td><p>".Length;
                end = str_fax.IndexOf("</p></td>", index);
                string totalMono = str_fax.Substring(index, end - index).Replace(" ", "").Replace(">", "");

                index = str_fax.IndexOf("Total</p></td><td><p>") + "Total</p></td><td><p>".Length;
                end = str_fax.IndexOf("</p></td>", index);
                string total = str_fax.Substring(index, end - index).Replace(" ", "");


                local_counter = new Counter(CounterType.CopyPageTotal);
                local_counter.Total = Convert.ToInt32(total);
                local_counter.Mono = Convert.ToInt32(totalMono);
                local_counter.Color = local_counter.Total - local_counter.Mono;

                if (local_counter.Total > 0)
                    counterList.Add(local_counter);
            }
            catch (Exception exp)
            { }
            #endregion

            String html_partMono = "";
            String html_partColor = "";
            try
            {

                #region Folhas Impressas e Copiadas
                // The mono and color sides sections use "Caras impresas en negro" and "Caras
                // impresas en color". Each ends at the first case-sensitive "Total" after its
                // heading.
                index = html_part.IndexOf("Caras impresas en negro</b></p></td><td><p>");
                end = html_part.IndexOf("Total", index);
                html_partMono = html_part.Substring(index, end - index);
                try
                {
                    index = html_part.IndexOf("Caras impresas en color</b></p></td><td><p>");
                    end = html_part.IndexOf("Total", index);
                    html_partColor = html_part.Substring(index, end - index);
                }
                catch (Exception exp)
                { }
                #endregion
            }
            catch (Exception exp)
            {
                // Without the mono section, paper sizes, duplex and scan total are all skipped.
                return counterList;
            }



            #region Analise Contadores de Impressos

            #region A3

            try
            {
                // Per-size rows use "Papel normal" for the required row and "Tipo personalizado
                // 6/2" for the optional ones. A4 also reads "Cartulina".
                index = html_partMono.IndexOf("A3-Papel normal</p></td><td><p>") + "A3-Papel normal</p></td><td><p>".Length;
                end = html_partMono.IndexOf("</p></td>", index);
                string temp_Mono = html_partMono.Substring(index, end - index).Replace(" ", "");
                local_counter = new Counter(CounterType.PrintedTotalA3);
                local_counter.Mono = Convert.ToInt32(temp_Mono);

                #region TESTEthis
                try
                {
                    index = html_partMono.IndexOf("A3-Tipo personalizado 6</p></td><td><p>") + "A3-Tipo personalizado 6</p></td><td><p>".Length;
                    end = html_partMono.IndexOf("</p></td>", index);
                    temp_Mono = html_partMono.Substring(index, end - index).Replace(" ", "");
                    local_counter.Mono += Convert.ToInt32(temp_Mono);
                }
                catch (Exception exp)
                { }
                try
                {
                    index = html_partMono.IndexOf("A3-Tipo personalizado 2</p></td><td><p>") + "A3-Tipo personalizado 2</p></td><td><p>".Length;
                    end = html_partMono.IndexOf("</p></td>", index);
                    temp_Mono = html_partMono.Substring(index, end - index).Replace(" ", "");
                    local_counter.Mono += Convert.ToInt32(temp_Mono);
                }
                catch (Exception exp)
                { }
                #endregion

                // The color rows are read only when the color section was found. The plain paper
                // color read is not separately guarded, so its failure drops this size's counter.
                if (html_partColor != "")
                {
                    index = html_partColor.IndexOf("A3-Papel normal</p></td><td><p>") + "A3-Papel normal</p></td><td><p>".Length;
                    end = html_partColor.IndexOf("</p></td>", index);
                    temp_Mono = html_partColor.Substring(index, end - index).Replace(" ", "");
                    local_counter.Color = Convert.ToInt32(temp_Mono);


                    #region TESTEthis
                    try
                    {
                        index = html_partColor.IndexOf("A3-Tipo personalizado 6</p></td><td><p>") + "A3-Tipo personalizado 6</p></td><td><p>".Length;
                        end = html_partColor.IndexOf("</p></td>", index);
                        temp_Mono = html_partColor.Substring(index, end - index).Replace(" ", "");
                        local_counter.Color += Convert.ToInt32(temp_Mono);
                    }
                    catch (Exception exp)
                    { }
                    try
                    {
                        index = html_partColor.IndexOf("A3-Tipo personalizado 2</p></td><td><p>") + "A3-Tipo personalizado 2</p></td><td><p>".Length;
                        end = html_partColor.IndexOf("</p></td>", index);
                        temp_Mono = html_partColor.Substring(index, end - index).Replace(" ", "");
                        local_counter.Color += Convert.ToInt32(temp_Mono);
                    }
                    catch (Exception exp)
                    { }
                    #endregion
                    // Example: Mono 90 and Color 10 give Total 100.
                    local_counter.Total = local_counter.Mono + local_counter.Color;
                }
                else
                {
                    local_counter.Total = local_counter.Mono;
                }
                if (local_counter.Total > 0)
                    counterList.Add(local_counter);

            }
            catch (Exception exp)
            {
            }
            #endregion

            #region A4

            try
            {
                index = html_partMono.IndexOf("A4-Papel normal</p></td><td><p>") + "A4-Papel normal</p></td><td><p>".Length;
                end = html_partMono.IndexOf("</p></td>", index);
                string temp_Mono = html_partMono.Substring(index, end - index).Replace(" ", "");
                local_counter = new Counter(CounterType.PrintedTotalA4);
                local_counter.Mono = Convert.ToInt32(temp_Mono);

                #region TESTEthis
                try
                {
                    index = html_partMono.IndexOf("A4-Tipo personalizado 6</p></td><td><p>") + "A4-Tipo personalizado 6</p></td><td><p>".Length;
                    end = html_partMono.IndexOf("</p></td>", index);
                    temp_Mono = html_partMono.Substring(index, end - index).Replace(" ", "");
                    local_counter.Mono += Convert.ToInt32(temp_Mono);
                }
                catch (Exception exp)
                { }
                try
                {
                    index = html_partMono.IndexOf("A4-Tipo personalizado 2</p></td><td><p>") + "A4-Tipo personalizado 2</p></td><td><p>".Length;
                    end = html_partMono.IndexOf("</p></td>", index);
                    temp_Mono = html_partMono.Substring(index, end - index).Replace(" ", "");
                    local_counter.Mono += Convert.ToInt32(temp_Mono);
                }
                catch (Exception exp)
                { }
                try
                {
                    // Optional A4 row; when it is unreadable, Mono keeps the sum so far.
                    index = html_partMono.IndexOf("A4-Cartulina</p></td><td><p>") + "A4-Cartulina</p></td><td><p>".Length;
                    end = html_partMono.IndexOf("</p></td>", index);
                    temp_Mono = html_partMono.Substring(index, end - index).Replace(" ", "");
                    local_counter.Mono += Convert.ToInt32(temp_Mono);
                }
                catch (Exception exp)
                { }
                #endregion

                if (html_partColor != "")
                {
                    index = html_partColor.IndexOf("A4-Papel normal</p></td><td><p>") + "A4-Papel normal</p></td><td><p>".Length;
                    end = html_partColor.IndexOf("</p></td>", index);
                    temp_Mono = html_partColor.Substring(index, end - index).Replace(" ", "");
                    local_counter.Color = Convert.ToInt32(temp_Mono);

                    #region TESTEthis
                    try
                    {
                        index = html_partColor.IndexOf("A4-Tipo personalizado 6</p></td><td><p>") + "A4-Tipo personalizado 6</p></td><td><p>".Length;
                        end = html_partColor.IndexOf("</p></td>", index);
                        temp_Mono = html_partColor.Substring(index, end - index).Replace(" ", "");
                        local_counter.Color += Convert.ToInt32(temp_Mono);
                    }
                    catch (Exception exp)
                    { }
                    try
                    {
                        index = html_partColor.IndexOf("A4-Tipo personalizado 2</p></td><td><p>") + "A4-Tipo personalizado 2</p></td><td><p>".Length;
                        end = html_partColor.IndexOf("</p></td>", index);
                        temp_Mono = html_partColor.Substring(index, end - index).Replace(" ", "");
                        local_counter.Color += Convert.ToInt32(temp_Mono);
                    }
                    catch (Exception exp)
                    { }
                    try
                    {
                        index = html_partColor.IndexOf("A4-Cartulina</p></td><td><p>") + "A4-Cartulina</p></td><td><p>".Length;
                        end = html_partColor.IndexOf("</p></td>", index);
                        temp_Mono = html_partColor.Substring(index, end - index).Replace(" ", "");
                        local_counter.Color += Convert.ToInt32(temp_Mono);
                    }
                    catch (Exception exp)
                    { }
                    #endregion
                    local_counter.Total = local_counter.Mono + local_counter.Color;
                }
                else
                {
                    local_counter.Total = local_counter.Mono;
                }

                if (local_counter.Total > 0)
                    counterList.Add(local_counter);

            }
            catch (Exception exp)
            {
            }
            #endregion

            #region A5

            try
            {
                // A5 mirrors the English block, except that the mono side here also reads Custom
                // Type 2.
                index = html_partMono.IndexOf("A5-Papel normal</p></td><td><p>") + "A5-Papel normal</p></td><td><p>".Length;
                end = html_partMono.IndexOf("</p></td>", index);
                string temp_Mono = html_partMono.Substring(index, end - index).Replace(" ", "");
                local_counter = new Counter(CounterType.PrintedTotalA5);
                local_counter.Mono = Convert.ToInt32(temp_Mono);

                #region TESTEthis
                try
                {
                    index = html_partMono.IndexOf("A5-Tipo personalizado 6</p></td><td><p>") + "A5-Tipo personalizado 6</p></td><td><p>".Length;
                    end = html_partMono.IndexOf("</p></td>", index);
                    temp_Mono = html_partMono.Substring(index, end - index).Replace(" ", "");
                    local_counter.Mono += Convert.ToInt32(temp_Mono);
                }
                catch (Exception exp)
                { }
                try
                {
                    index = html_partMono.IndexOf("A5-Tipo personalizado 2</p></td><td><p>") + "A5-Tipo personalizado 2</p></td><td><p>".Length;
                    end = html_partMono.IndexOf("</p></td>", index);
                    temp_Mono = html_partMono.Substring(index, end - index).Replace(" ", "");
                    local_counter.Mono += Convert.ToInt32(temp_Mono);
                }
                catch (Exception exp)
                { }
                #endregion

                if (html_partColor != "")
                {
                    index = html_partColor.IndexOf("A5-Papel normal</p></td><td><p>") + "A5-Papel normal</p></td><td><p>".Length;
                    end = html_partColor.IndexOf("</p></td>", index);
                    temp_Mono = html_partColor.Substring(index, end - index).Replace(" ", "");
                    local_counter.Color = Convert.ToInt32(temp_Mono);


                    #region TESTEthis
                    try
                    {
                        index = html_partColor.IndexOf("A5-Tipo personalizado 6</p></td><td><p>") + "A5-Tipo personalizado 6</p></td><td><p>".Length;
                        end = html_partColor.IndexOf("</p></td>", index);
                        temp_Mono = html_partColor.Substring(index, end - index).Replace(" ", "");
                        local_counter.Color += Convert.ToInt32(temp_Mono);
                    }
                    catch (Exception exp)
                    { }
                    try
                    {
                        index = html_partColor.IndexOf("A5-Tipo personalizado 2</p></td><td><p>") + "A5-Tipo personalizado 2</p></td><td><p>".Length;
                        end = html_partColor.IndexOf("</p></td>", index);
                        temp_Mono = html_partColor.Substring(index, end - index).Replace(" ", "");
                        local_counter.Color += Convert.ToInt32(temp_Mono);
                    }
                    catch (Exception exp)
                    { }
                    #endregion
                    local_counter.Total = local_counter.Mono + local_counter.Color;
                }
                else
                {
                    local_counter.Total = local_counter.Mono;

                }
                if (local_counter.Total > 0)
                    counterList.Add(local_counter);
            }
            catch (Exception exp)
            {
            }
            #endregion

            #region Legal

            try
            {
                // Legal: Plain Paper plus Tipo personalizado 6, for mono and color.
                index = html_partMono.IndexOf("Legal-Papel normal</p></td><td><p>") + "Legal-Papel normal</p></td><td><p>".Length;
                end = html_partMono.IndexOf("</p></td>", index);
                string temp_Mono = html_partMono.Substring(index, end - index).Replace(" ", "");
                local_counter = new Counter(CounterType.PrintedTotalLegal);
                local_counter.Mono = Convert.ToInt32(temp_Mono);

                #region TESTEthis
                try
                {
                    index = html_partMono.IndexOf("Legal-Tipo personalizado 6</p></td><td><p>") + "Legal-Tipo personalizado 6</p></td><td><p>".Length;
                    end = html_partMono.IndexOf("</p></td>", index);
                    temp_Mono = html_partMono.Substring(index, end - index).Replace(" ", "");
                    local_counter.Mono += Convert.ToInt32(temp_Mono);
                }
                catch (Exception exp)
                { }
                #endregion

                if (html_partColor != "")
                {
                    index = html_partColor.IndexOf("Legal-Papel normal</p></td><td><p>") + "Legal-Papel normal</p></td><td><p>".Length;
                    end = html_partColor.IndexOf("</p></td>", index);
                    temp_Mono = html_partColor.Substring(index, end - index).Replace(" ", "");
                    local_counter.Color = Convert.ToInt32(temp_Mono);

                    #region TESTEthis
                    try
                    {
                        index = html_partColor.IndexOf("Legal-Tipo personalizado 6</p></td><td><p>") + "Legal-Tipo personalizado 6</p></td><td><p>".Length;
                        end = html_partColor.IndexOf("</p></td>", index);
                        temp_Mono = html_partColor.Substring(index, end - index).Replace(" ", "");
                        local_counter.Color += Convert.ToInt32(temp_Mono);
                    }
                    catch (Exception exp)
                    { }
                    #endregion
                    local_counter.Total = local_counter.Mono + local_counter.Color;
                }
                else
                {
                    local_counter.Total = local_counter.Mono;
                }

                if (local_counter.Total > 0)
                    counterList.Add(local_counter);

            }
            catch (Exception exp)
            {
            }
            #endregion

            #region Executive

            try
            {
                // Executive rows carry the "Ejecutivo-" prefix.
                index = html_partMono.IndexOf("Ejecutivo-Papel normal</p></td><td><p>") + "Ejecutivo-Papel normal</p></td><td><p>".Length;
                end = html_partMono.IndexOf("</p></td>", index);
                string temp_Mono = html_partMono.Substring(index, end - index).Replace(" ", "");
                local_counter = new Counter(CounterType.PrintedTotalExecutive);
                local_counter.Mono = Convert.ToInt32(temp_Mono);

                #region TESTEthis
                try
                {
                    index = html_partMono.IndexOf("Ejecutivo-Tipo personalizado 6</p></td><td><p>") + "Ejecutivo-Tipo personalizado 6</p></td><td><p>".Length;
                    end = html_partMono.IndexOf("</p></td>", index);
                    temp_Mono = html_partMono.Substring(index, end - index).Replace(" ", "");
                    local_counter.Mono += Convert.ToInt32(temp_Mono);
                }
                catch (Exception exp)
                { }
                #endregion

                if (html_partColor != "")
                {
                    index = html_partColor.IndexOf("Ejecutivo-Papel normal</p></td><td><p>") + "Ejecutivo-Papel normal</p></td><td><p>".Length;
                    end = html_partColor.IndexOf("</p></td>", index);
                    temp_Mono = html_partColor.Substring(index, end - index).Replace(" ", "");
                    local_counter.Color = Convert.ToInt32(temp_Mono);

                    #region TESTEthis
                    try
                    {
                        index = html_partColor.IndexOf("Ejecutivo-Tipo personalizado 6</p></td><td><p>") + "Ejecutivo-Tipo personalizado 6</p></td><td><p>".Length;
                        end = html_partColor.IndexOf("</p></td>", index);
                        temp_Mono = html_partColor.Substring(index, end - index).Replace(" ", "");
                        local_counter.Color += Convert.ToInt32(temp_Mono);
                    }
                    catch (Exception exp)
                    { }
                    #endregion
                    local_counter.Total = local_counter.Mono + local_counter.Color;
                }
                else
                {
                    local_counter.Total = local_counter.Mono;
                }
                if (local_counter.Total > 0)
                    counterList.Add(local_counter);

            }
            catch (Exception exp)
            {
            }
            #endregion

            #region Letter

            try
            {
                // Letter rows carry the "Carta-" prefix.
                index = html_partMono.IndexOf("Carta-Papel normal</p></td><td><p>") + "Carta-Papel normal</p></td><td><p>".Length;
                end = html_partMono.IndexOf("</p></td>", index);
                string temp_Mono = html_partMono.Substring(index, end - index).Replace(" ", "");

                local_counter = new Counter(CounterType.PrintedTotalLetter);
                local_counter.Mono = Convert.ToInt32(temp_Mono);

                #region TESTEthis
                try
                {
                    index = html_partMono.IndexOf("Carta-Tipo personalizado 6</p></td><td><p>") + "Carta-Tipo personalizado 6</p></td><td><p>".Length;
                    end = html_partMono.IndexOf("</p></td>", index);
                    temp_Mono = html_partMono.Substring(index, end - index).Replace(" ", "");
                    local_counter.Mono += Convert.ToInt32(temp_Mono);
                }
                catch (Exception exp)
                { }
                #endregion

                if (html_partColor != "")
                {
                    index = html_partColor.IndexOf("Carta-Papel normal</p></td><td><p>") + "Carta-Papel normal</p></td><td><p>".Length;
                    end = html_partColor.IndexOf("</p></td>", index);
                    temp_Mono = html_partColor.Substring(index, end - index).Replace(" ", "");
                    local_counter.Color = Convert.ToInt32(temp_Mono);

                    #region TESTEthis
                    try
                    {
                        index = html_partColor.IndexOf("Carta-Tipo personalizado 6</p></td><td><p>") + "Carta-Tipo personalizado 6</p></td><td><p>".Length;
                        end = html_partColor.IndexOf("</p></td>", index);
                        temp_Mono = html_partColor.Substring(index, end - index).Replace(" ", "");
                        local_counter.Color += Convert.ToInt32(temp_Mono);
                    }
                    catch (Exception exp)
                    { }
                    #endregion
                    local_counter.Total = local_counter.Mono + local_counter.Color;
                }
                else
                {
                    local_counter.Total = local_counter.Mono;
                }
                if (local_counter.Total > 0)
                    counterList.Add(local_counter);
            }
            catch (Exception exp)
            {
            }
            #endregion
            #endregion

            #region Duplex
            try
            {
                // Spanish duplex: the first "hojas cargadas" after the sheet heading gives the
                // sheets. The first "caras cargadas" in the page gives the sides, the same label
                // as the black-and-white counter. Example: 300 sides over 200 sheets gives 200.
                index = html.ToLower().IndexOf("mputo de hojas de papel");
                index = html.ToLower().IndexOf("hojas cargadas", index);
                index = html.ToLower().IndexOf("</p></td><td><p>", index) + 16;
                end = html.ToLower().IndexOf("</p></td>", index);
                int impressas = Convert.ToInt32(html.Substring(index, end - index).Replace(" ", ""));

                index = html.ToLower().IndexOf("caras cargadas");
                index = html.ToLower().IndexOf("</p></td><td><p>", index) + 16;
                end = html.ToLower().IndexOf("</p></td>", index);
                int lados = Convert.ToInt32(html.Substring(index, end - index).Replace(" ", ""));

                if (lados > impressas)
                {
                    local_counter = new Counter(CounterType.CounterPagesDuplex);
                    local_counter.Total = (lados - impressas) * 2;

                    if (local_counter.Total > 0)
                        counterList.Add(local_counter);
                }
                else
                {
                    // Sides not above sheets, for example 200 over 200: the empty catch leaves
                    // duplex out.
                    throw new Exception("Valores inválidos para calculo de contador duplex.");
                }
            }
            catch (Exception exp)
            { }
            #endregion

            #region Scan Total

            try
            {
                // Scan total is the first "red" after the "uso de esc" heading, found
                // case-insensitively. The value is read from that row's next cell.
                index = html.ToLower().IndexOf("uso de esc");
                index = html.ToLower().IndexOf("red", index);
                index = html.ToLower().IndexOf("</p></td><td><p>", index) + 16;
                end = html.ToLower().IndexOf("</p></td>", index);
                string bws_scans = html.Substring(index, end - index).Replace(" ", "");

                local_counter = new Counter(CounterType.CounterScanTotal);
                local_counter.Total = Convert.ToInt32(bws_scans);

                if (local_counter.Total > 0)
                    counterList.Add(local_counter);
            }
            catch (Exception exp)
            { }
            #endregion

            return counterList;
        }

        /// <summary>
        /// Checks the lowercased page for the Spanish keyword, then the Portuguese one, then "job".
        /// A page containing both "impresos" and "job" is therefore ES_ES. Any page with none of
        /// the three is Unknown, which LoadCountersList turns into an exception.
        /// </summary>
        private Language GetLanguageHtmlParser(string html)
        {
            if (html.ToLower().IndexOf("impresos") > -1) //ESPAÑOL
                return Language.ES_ES;
            else if (html.ToLower().IndexOf("impresso") > -1) //PORTUGUÊS
                return Language.PT_BR;
            else if (html.ToLower().IndexOf("job") > -1) //INGLÊS
                return Language.EN_EN;

            return Language.Unknown;
        }

        public override void LoadSuppliesList()
        {
            // The base loader runs first; the loop below then walks whatever SuppliesList holds
            // after it.
            base.LoadSuppliesList();

            // Aproveita a chance e busca o status dos suprimentos via NPAP.

            NpapHelper helper = new NpapHelper(this._printerDevice.IpAddressResolved);

            // Called outside the try, so an exception from the NPAP query is not caught here; the
            // base supply list has already been loaded by then.
            List<Int32> suppliesStatusList = helper.GetAllSuppliesStatus();

            try
            {
                // Statuses are matched purely by position, with status i going to supply i. Both
                // lists must therefore list supplies in the same order.
                for (int i = 0; i < this._printerDevice.SuppliesList.Count; i++)
                {
                    // When the status list is shorter than the supply list, the loop ends there,
                    // either at this check or through the catch below. Supplies past that point
                    // keep their current StatusRemain, and statuses already assigned stay in
                    // place.
                    if (i > suppliesStatusList.Count) { break; }

                    this._printerDevice.SuppliesList[i].StatusRemain = suppliesStatusList[i];
                }
            }
            catch (Exception exp)
            { }


        }

        #endregion

    }
}
