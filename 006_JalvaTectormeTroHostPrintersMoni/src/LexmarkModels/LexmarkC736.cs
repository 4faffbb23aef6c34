/*
 * Reads page counters from a printer's embedded web pages and stores them as Counter objects on
 * the monitored PrinterDevice. LoadCountersList first fetches the general settings page with a
 * cookie attached and reads which language its selector marks as selected. It then fetches the
 * device statistics page and hands it to the parser written for that language. Each parser cuts
 * the page into slices between known label texts, reads the number in the table cell after a
 * label, and builds one Counter per figure it finds. Most readings sit in their own try block, so
 * a label the page lacks drops that counter and parsing goes on with the next.
 */
using System;
using System.Collections.Generic;
using System.Text;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.Core.Net.Http;
using JalvaTec.Core.Net.Protocols.Http;
using JalvaTec.Core.Globalization;
using HtmlAgilityPack;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    /// <summary>
    /// Supply loading is left entirely to LexmarkStatistics; only counter loading is replaced here,
    /// with three parsers chosen by the language the device reports.
    /// </summary>
    public class LexmarkC736 : LexmarkStatistics
    {
        /// <summary>
        /// Address of the general settings page, whose language selector decides which parser runs;
        /// built once in the constructor.
        /// </summary>
        private string _urlGeneralSettings;
        /// <summary>
        /// Address of the device statistics page that holds the counter tables read by all three
        /// parsers.
        /// </summary>
        private string _urlDeviceStatistics;

        /// <summary>
        /// Both addresses are fixed paths under the device's resolved IP address, reached over
        /// plain http without a port, so a change of address needs a new instance.
        /// </summary>
        public LexmarkC736(PrinterDevice printerDevice)
        {
            // _printerDevice is not declared in this class; LoadCountersList later reads the HTTP
            // credentials from it and writes CountersList to it.
            _printerDevice = printerDevice;
            _urlGeneralSettings = "http://" + printerDevice.IpAddressResolved + "/cgi-bin/dynamic/config/gen/general.html";
            _urlDeviceStatistics = "http://" + printerDevice.IpAddressResolved + "/cgi-bin/dynamic/config/reports/devicestatistics.html";
        }

        /// <summary>
        /// Adds nothing to the base behaviour; supplies are read by the inherited implementation.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();  
        }

        /// <summary>
        /// The two requests must run in this order, because the language read from the first page
        /// picks the parser for the second. Nothing here catches errors from the requests, the
        /// language check or the slicing done outside try blocks in the parsers, so these reach the
        /// caller and CountersList keeps its previous value, as it is only assigned at the end.
        /// </summary>
        public override void LoadCountersList()
        {

            #region Identificação do idioma.

            // Each page gets its own HttpInspector, both built with the device's HTTP user name
            // and password.
            HttpInspector http = new HttpInspector(_urlGeneralSettings, _printerDevice.HttpCredential.UserName, _printerDevice.HttpCredential.Password);
            // The cookie must be set before RequestHTML, as it is sent with that request; its name
            // and value are used exactly as shown.
            http.Cookies = new System.Net.Cookie[] { new System.Net.Cookie("lexlang", "16") };
            // Lower-cased here so GetLanguageHtmlParser can match the select name and the language
            // names in lower case only.
            string html = http.RequestHTML().ToLower();


            Language _Lang = GetLanguageHtmlParser(html);

            // Unknown means the selected option named none of the three handled languages; the
            // statistics page is then not fetched at all and the caller gets the parser error.
            if (_Lang == Language.Unknown)
            {
                throw new Exception(ResourceHelper.GetString("Parser"));
            }
            #endregion

            // The variable is reused for the second page, with the same credentials as the first
            // request.
            http = new HttpInspector(_urlDeviceStatistics, _printerDevice.HttpCredential.UserName, _printerDevice.HttpCredential.Password);
            // Lower-cased too. The Portuguese and English parsers search with lower-case labels
            // only.
            // The Spanish parser matches mixed-case labels, so it gets the page as received.
            string _rawHtml = http.RequestHTML();
            html = _rawHtml.ToLower();
            // Each branch replaces CountersList with the list its parser returns; counters from an
            // earlier run are not merged in.
            switch(_Lang)
            {
                case Language.EN_EN:
                    _printerDevice.CountersList = GetCountersListHtmlParserInEnglish(html); 
                break;
                case Language.ES_ES:
                    _printerDevice.CountersList = GetCountersListHtmlParserInEspanol(_rawHtml);
                break;
                case Language.PT_BR:
                    // The Portuguese parser can fall back to the base loader and return
                    // CountersList as that loader left it, which is then assigned back here
                    // unchanged.
                    _printerDevice.CountersList = GetCountersListHtmlParserInPortuguese(html);
                    break;
                // Any value other than the three handled languages throws the same resource-based
                // error as the Unknown check above.
                default:
                    throw new Exception(ResourceHelper.GetString("Parser"));

            }
        }

        /// <summary>
        /// Reads the lower-cased Portuguese statistics page. The scan total is read first and gates
        /// the rest: if that block fails, the method hands over to the base loader and returns at
        /// once. The print, fax, copy and paper blocks search the table slice cut by that first
        /// block, while the scan-origin lookups at the end get the whole page.
        /// </summary>
        private List<Counter> GetCountersListHtmlParserInPortuguese(string html)
        {
            List<Counter> _counters = new List<Counter>();
            System.Int32 _init = 0, _end = 0;
            string _html = string.Empty;
            Counter _counter = new Counter();

            #region Contador de digitalizações
            try
            {
                // The slice runs from the side-count heading to the first </table> after it. If
                // the heading is missing, IndexOf gives -1 and the next IndexOf with a negative
                // start throws, which sends control to the fallback below.
                _init = html.IndexOf("contagem lados de");
                _end = html.IndexOf("</table>", _init);
                _html = html.Substring(_init, _end - _init);

                // Adding the label length moves the start past the label to the first character of
                // the value cell. Example: a row ending lados selecionados</p></td><td><p>12
                // 345</p></td> yields "12 345", which becomes 12345 once spaces are removed and is
                // then converted.
                _init = _html.IndexOf("lados selecionados</p></td><td><p>") + "lados selecionados</p></td><td><p>".Length;
                _end = _html.IndexOf("</p></td>", _init);
                string _totalScaned = _html.Substring(_init, _end - _init).Replace(" ", "");

                _counter = new Counter(CounterType.ScannedFromAdfTotal);
                _counter.Total = Convert.ToInt32(_totalScaned);
                _counters.Add(_counter);
            }
            catch
            {
                // Any failure above, a missing heading or a value that will not convert, abandons
                // this parser: the base loader runs instead and its CountersList is returned, so
                // none of the later counters are read.
                base.LoadCountersList();
                return _printerDevice.CountersList;
            }
            #endregion

            #region Contador de impressao.
            try
            {
                // The print block is the text from the bold imprimir heading up to the next fax
                // heading, so the first total label inside it belongs to printing and not to the
                // fax or copy rows after it.
                _init = _html.IndexOf("<b>imprimir</b></p></td>");
                _end = _html.IndexOf("fax</b></p>", _init);
                string _impressao = _html.Substring(_init, _end - _init);
                // When the total label is absent, IndexOf gives -1 and the start becomes the label
                // length minus one; the counter is only added if the text found from there still
                // converts, and any exception just skips it.
                _init = _impressao.IndexOf("total</p></td><td><p>") + "total</p></td><td><p>".Length;
                _end = _impressao.IndexOf("</p></td>", _init);
                string _totalbw = _impressao.Substring(_init, _end - _init).Replace(" ", "");

                _counter = new Counter(CounterType.PrintBwTotal);
                _counter.Total = Convert.ToInt32(_totalbw);
                _counters.Add(_counter);
            }
            catch
            {
            }
            #endregion

            #region Contador de fax.
            try
            {
                // The fax block ends at the same pia</b></p> text from which the copy block starts
                // below, keeping the search for its total away from the copy rows.
                _init = _html.IndexOf("<b>fax</b></p></td>");
                _end = _html.IndexOf("pia</b></p>", _init);
                string _impressãoTotal = _html.Substring(_init, _end - _init);
                _init = _impressãoTotal.IndexOf("total</p></td><td><p>") + "total</p></td><td><p>".Length;
                _end = _impressãoTotal.IndexOf("</p></td>", _init);
                string _totalbw = _impressãoTotal.Substring(_init, _end - _init).Replace(" ", "");

                _counter = new Counter(CounterType.FaxBwTotal);
                _counter.Total = Convert.ToInt32(_totalbw);
                _counters.Add(_counter);
            }
            catch
            {
            }
            #endregion

            #region Contador de cópia.
            try
            {
                _init = _html.IndexOf("pia</b></p></td>");
                // The copy block has no later heading to stop at, so the slice ends 60 characters
                // past the start of the first total label. With the 21-character label and the
                // 9-character closing tags, that leaves room for a value of up to 30 characters; a
                // longer one leaves its closing tag outside the slice and the block throws.
                _end = _html.IndexOf("total</p></td>", _init) + 60;
                string _copiaTotal = _html.Substring(_init, _end - _init);
                _init = _copiaTotal.IndexOf("total</p></td><td><p>") + "total</p></td><td><p>".Length;
                _end = _copiaTotal.IndexOf("</p></td>", _init);
                string _totalbw = _copiaTotal.Substring(_init, _end - _init).Replace(" ", "");

                _counter = new Counter(CounterType.CopyBwTotal);
                _counter.Total = Convert.ToInt32(_totalbw);
                _counters.Add(_counter);
            }
            catch
            {
            }
            #endregion

            #region Contador de uso de papel.
            #region Impressão em A3.
            try
            {
                // Only the first a3-papel comum row in the side-count slice is read, and it is
                // searched from the top of the slice rather than from any heading.
                _init = _html.IndexOf("a3-papel comum</p></td><td><p>") + "a3-papel comum</p></td><td><p>".Length;
                _end = _html.IndexOf("</p></td>", _init);
                string _usoA3 = _html.Substring(_init, _end - _init).Replace(" ", "");

                _counter = new Counter(CounterType.PrintBwA3Sheet);
                _counter.Total = Convert.ToInt32(_usoA3);
                _counters.Add(_counter);
            }
            catch
            {
            }
            #endregion

            #region Impressão em A4.
            try
            {
                // Same single-row pattern as A3; the two paper counters are independent, so one
                // can be added without the other.
                _init = _html.IndexOf("a4-papel comum</p></td><td><p>") + "a4-papel comum</p></td><td><p>".Length;
                _end = _html.IndexOf("</p></td>", _init);
                string _usoA4 = _html.Substring(_init, _end - _init).Replace(" ", "");

                _counter = new Counter(CounterType.PrintBwA4Sheet);
                _counter.Total = Convert.ToInt32(_usoA4);
                _counters.Add(_counter);
            }
            catch
            {
            }
            #endregion
            #endregion

            // Heading text under which the scan-origin rows are looked up. The calls below pass
            // the whole lower-cased page rather than the slice, with this heading, a row label, a
            // counter type, two false flags and the list being built; they are not wrapped in try
            // blocks here.
            string _pagFaixaAux = "uso de digitaliza";

            #region Contadores de digitalizações por origem.
            //Contador de scaneados pelo pia
            getCounterInHtmlWhere(html, _pagFaixaAux, "pia", CounterType.ScannedFromCopyTotal, false, false, _counters);
            //Contador de scaneados pelo fax
            getCounterInHtmlWhere(html, _pagFaixaAux, "fax", CounterType.ScannedFromFaxTotal, false, false, _counters);
            //Contador de scaneados pela rede
            getCounterInHtmlWhere(html, _pagFaixaAux, "rede", CounterType.ScannedFromNetworkTotal, false, false, _counters);
            //Contador de scaneados pela usb direta
            getCounterInHtmlWhere(html, _pagFaixaAux, "usb direta", CounterType.ScannedFromNetworkTotal, false, false, _counters);
            //Contador de scaneados local
            getCounterInHtmlWhere(html, _pagFaixaAux, "local", CounterType.ScannedFromNetworkTotal, false, false, _counters);
            #endregion

            // Returned with whatever blocks succeeded; from here the list always holds at least
            // the scan total, since that block returns early on failure.
            return _counters;
        }

        /// <summary>
        /// Reads the lower-cased English statistics page. Unlike the Portuguese parser, a failed
        /// scan total is simply skipped and no fallback is used. The first slice is cut outside any
        /// try block, so a page without the media side count heading throws out of
        /// LoadCountersList.
        /// </summary>
        private List<Counter> GetCountersListHtmlParserInEnglish(string html)
        {
            List<Counter> _counters = new List<Counter>();
            System.Int32 _init = html.IndexOf("media side count");
            System.Int32 _end = html.IndexOf("</table>", _init);
            string _html = html.Substring(_init, _end - _init);

            #region Contador de digitalizações
            try
            {
                // Same label-then-cell pattern as the other parsers: start after the label, stop
                // at the next </p></td>, drop spaces, convert.
                _init = _html.IndexOf("picked sides</p></td><td><p>") + "picked sides</p></td><td><p>".Length;
                _end = _html.IndexOf("</p></td>", _init);
                string _totalScaned = _html.Substring(_init, _end - _init).Replace(" ", "");

                Counter _contador = new Counter(CounterType.ScannedFromAdfTotal);
                _contador.Total = Convert.ToInt32(_totalScaned);
                _counters.Add(_contador);
            }
            catch
            {
            }
            #endregion

            #region Conta das Impressões.
            try
            {
                // The print block runs from the bold print heading to the mono sides printed
                // heading; both the total row and the mono row are read from inside it.
                _init = _html.IndexOf("<b>print</b></p></td>");
                _end = _html.IndexOf("mono sides printed</b></p>", _init);
                string _impressao = _html.Substring(_init, _end - _init);
                _init = _impressao.IndexOf("total</p></td><td><p>") + "total</p></td><td><p>".Length;
                _end = _impressao.IndexOf("</p></td>", _init);
                string _totalbw = _impressao.Substring(_init, _end - _init).Replace(" ", "");
                // The mono label is searched again from the start of the block, not from after the
                // total, so the first mono row after the heading is used.
                _init = _impressao.IndexOf("mono</p></td><td><p>") + "mono</p></td><td><p>".Length;
                _end = _impressao.IndexOf("</p></td>", _init);
                string _pbm = _impressao.Substring(_init, _end - _init).Replace(" ", "");

                Counter _counter = new Counter(CounterType.PrintBwTotal);
                _counter.Total = Convert.ToInt32(_totalbw);
                _counter.Mono = Convert.ToInt32(_pbm);
                // Colour is not read from the page but derived from the other two: a total of 1500
                // with 1200 mono gives 300 colour.
                _counter.Color = _counter.Total - _counter.Mono;
                _counters.Add(_counter);
            }
            catch
            {
            }
            #endregion

            #region Contador de uso de papel.
            //Impressão em A4.
            try
            {
                // Searches the whole page rather than the table slice, bounded by the supply
                // information heading. Mono and colour each start from their own heading and end
                // at that same heading, and the first a4-plain paper row after each heading is
                // read.
                _init = html.IndexOf("mono sides printed</b></p></td><td><p>");
                _end = html.IndexOf("supply information", _init);
                string _monoA4 = html.Substring(_init, _end - _init);
                _init = _monoA4.IndexOf("a4-plain paper</p></td><td><p>") + "a4-plain paper</p></td><td><p>".Length;
                _end = _monoA4.IndexOf("</p></td>", _init);
                string _usoMonoA4 = _monoA4.Substring(_init, _end - _init).Replace(" ", "");

                _init = html.IndexOf("color sides printed</b></p></td><td><p>");
                _end = html.IndexOf("supply information", _init);
                string _colorA4 = html.Substring(_init, _end - _init);
                _init = _colorA4.IndexOf("a4-plain paper</p></td><td><p>") + "a4-plain paper</p></td><td><p>".Length;
                _end = _colorA4.IndexOf("</p></td>", _init);
                string _usoColorA4 = _colorA4.Substring(_init, _end - _init).Replace(" ", "");

                // Here the total is derived instead: 800 mono plus 200 colour sheets gives 1000.
                // Both rows sit in one try block, so if either fails neither part is kept.
                Counter _counter = new Counter(CounterType.PrintBwA4Sheet);
                _counter.Mono = Convert.ToInt32(_usoMonoA4);
                _counter.Color = Convert.ToInt32(_usoColorA4);
                _counter.Total = _counter.Mono + _counter.Color;
                _counters.Add(_counter);
            }
            catch
            {
            }
            #endregion

            return _counters;
        }

        /// <summary>
        /// Reads the Spanish page as received, so labels are matched with their original capitals
        /// and the table end is searched as upper-case &lt;/TABLE&gt;. The slice starts at the
        /// side-count row and is cut outside any try block, so a page without it throws to the
        /// caller. Paper-size counters add custom-type rows to the plain-paper row of each size,
        /// with colour parts only when a colour section was found.
        /// </summary>
        private List<Counter> GetCountersListHtmlParserInEspanol(string html)
        {
            List<Counter> _counters = new List<Counter>();
            System.Int32 _pag_init = html.IndexOf("mputo de caras del papel</b></p></td><td><p>");
            System.Int32 _pag_end = html.IndexOf("</TABLE>", _pag_init);
            string _pagHtml = html.Substring(_pag_init, _pag_end - _pag_init);

            #region Contador de digitalizações
            try
            {
                // Besides spaces, > characters are stripped from this value before conversion.
                _pag_init = _pagHtml.IndexOf("Caras cargadas</p></td><td><p>") + "Caras cargadas</p></td><td><p>".Length;
                _pag_end = _pagHtml.IndexOf("</p></td>", _pag_init);
                string _totalScaned = _pagHtml.Substring(_pag_init, _pag_end - _pag_init).Replace(" ", "").Replace(">", "");

                Counter _contador = new Counter();
                _contador.Type = CounterType.ScannedFromAdfTotal;
                _contador.Total = Convert.ToInt32(_totalScaned);
                _counters.Add(_contador);
            }
            catch
            {
            }
            #endregion

            #region Conta das Impressões.
            try
            {
                // The print, fax and copy blocks each run from their bold heading to 60 characters
                // past the next Total row, which, as in the Portuguese copy block, leaves room for
                // a value of up to 30 characters before the closing tags.
                _pag_init = _pagHtml.IndexOf("<b>Impresas</b></p></td><td><p>");
                _pag_end = _pagHtml.IndexOf("Total</p></td><td><p>", _pag_init) + 60;

                string _impressao = _pagHtml.Substring(_pag_init, _pag_end - _pag_init);
                // Mono is read before Total within the block; colour is then derived as total
                // minus mono, e.g. 900 - 700 = 200.
                _pag_init = _impressao.IndexOf("Mono</p></td><td><p>") + "Mono</p></td><td><p>".Length;
                _pag_end = _impressao.IndexOf("</p></td>", _pag_init);
                string _pbm = _impressao.Substring(_pag_init, _pag_end - _pag_init).Replace(" ", "").Replace(">", "");

                _pag_init = _impressao.IndexOf("Total</p></td><td><p>") + "Total</p></td><td><p>".Length;
                _pag_end = _impressao.IndexOf("</p></td>", _pag_init);
                string _totalbw = _impressao.Substring(_pag_init, _pag_end - _pag_init).Replace(" ", "");

                Counter _contadorImp = new Counter();
                _contadorImp.Type = CounterType.PrintBwTotal;
                _contadorImp.Total = Convert.ToInt32(_totalbw);
                _contadorImp.Mono = Convert.ToInt32(_pbm);
                _contadorImp.Color = _contadorImp.Total - _contadorImp.Mono;
                _counters.Add(_contadorImp);
            }
            catch
            {
            }
            #endregion

            #region Conta de fax.
            try
            {
                // Searched from the fax heading anywhere in the side-count slice, independent of
                // where the print block ended.
                _pag_init = _pagHtml.IndexOf("<b>Fax</b></p></td><td><p>");
                _pag_end = _pagHtml.IndexOf("Total</p></td><td><p>", _pag_init) + 60;

                string _impressao = _pagHtml.Substring(_pag_init, _pag_end - _pag_init);
                _pag_init = _impressao.IndexOf("Mono</p></td><td><p>") + "Mono</p></td><td><p>".Length;
                _pag_end = _impressao.IndexOf("</p></td>", _pag_init);
                string _pbm = _impressao.Substring(_pag_init, _pag_end - _pag_init).Replace(" ", "").Replace(">", "");

                _pag_init = _impressao.IndexOf("Total</p></td><td><p>") + "Total</p></td><td><p>".Length;
                _pag_end = _impressao.IndexOf("</p></td>", _pag_init);
                string _totalbw = _impressao.Substring(_pag_init, _pag_end - _pag_init).Replace(" ", "");

                Counter _contadorImp = new Counter();
                _contadorImp.Type = CounterType.FaxBwTotal;
                _contadorImp.Total = Convert.ToInt32(_totalbw);
                _contadorImp.Mono = Convert.ToInt32(_pbm);
                _contadorImp.Color = _contadorImp.Total - _contadorImp.Mono;
                _counters.Add(_contadorImp);
            }
            catch
            {
            }
            #endregion

            #region Conta de copia.
            try
            {
                // Copy follows the same steps as print and fax; its colour part is again total
                // minus mono.
                _pag_init = _pagHtml.IndexOf("<b>Copia</b></p></td><td><p>");
                _pag_end = _pagHtml.IndexOf("Total</p></td><td><p>", _pag_init) + 60;

                string _impressao = _pagHtml.Substring(_pag_init, _pag_end - _pag_init);
                _pag_init = _impressao.IndexOf("Mono</p></td><td><p>") + "Mono</p></td><td><p>".Length;
                _pag_end = _impressao.IndexOf("</p></td>", _pag_init);
                string _pbm = _impressao.Substring(_pag_init, _pag_end - _pag_init).Replace(" ", "").Replace(">", "");

                _pag_init = _impressao.IndexOf("Total</p></td><td><p>") + "Total</p></td><td><p>".Length;
                _pag_end = _impressao.IndexOf("</p></td>", _pag_init);
                string _totalbw = _impressao.Substring(_pag_init, _pag_end - _pag_init).Replace(" ", "");

                Counter _contadorImp = new Counter();
                _contadorImp.Type = CounterType.CopyBwTotal;
                _contadorImp.Total = Convert.ToInt32(_totalbw);
                _contadorImp.Mono = Convert.ToInt32(_pbm);
                _contadorImp.Color = _contadorImp.Total - _contadorImp.Mono;
                _counters.Add(_contadorImp);
            }
            catch
            {
            }
            #endregion

            #region Contador de uso de papel.


            // An empty string marks a section not found. The colour one stays empty when the page
            // has no colour section, and the paper-size blocks below test for exactly that.
            string _pag_pretotalmono = "";
            string _pag_pretotalcolor = "";
            try
            {
                // Each section runs from its heading row to the next Total text after it, so the
                // rows between belong to that section.
                _pag_init = _pagHtml.IndexOf("Caras impresas en negro</b></p></td><td><p>");
                _pag_end = _pagHtml.IndexOf("Total", _pag_init);
                _pag_pretotalmono = _pagHtml.Substring(_pag_init, _pag_end - _pag_init);
                try
                {
                    //Pode ser que não tenha total colorida.
                    _pag_init = _pagHtml.IndexOf("Caras impresas en color</b></p></td><td><p>");
                    // The colour section is optional: a failure here leaves the colour string
                    // empty without affecting the mono section already cut.
                    _pag_end = _pagHtml.IndexOf("Total", _pag_init);
                    _pag_pretotalcolor = _pagHtml.Substring(_pag_init, _pag_end - _pag_init);
                }
                catch (Exception) { }
            }
            catch
            {
                // Without a mono section the method returns the scan, print, fax and copy counters
                // only, skipping the paper sizes, duplex and scan-origin counters.
                return _counters;
            }


            #region Impressão em A3.
            try
            {
                // The plain A3 row must be present in the mono section, or the whole A3 counter is
                // dropped. The custom type 6 and type 2 rows are optional and added to it, e.g.
                // 100 plain + 20 type 6 + 5 type 2 gives 125 mono sheets.
                _pag_init = _pag_pretotalmono.IndexOf("A3-Papel normal</p></td><td><p>") + "A3-Papel normal</p></td><td><p>".Length;
                _pag_end = _pag_pretotalmono.IndexOf("</p></td>", _pag_init);
                string _usoA3 = _pag_pretotalmono.Substring(_pag_init, _pag_end - _pag_init).Replace(" ", "");

                Counter _counter = new Counter();
                _counter.Type = CounterType.PrintBwA3Sheet;
                _counter.Mono = Convert.ToInt32(_usoA3);

                try//Tabela de papel personalizada a3 tipo 6
                {
                    _pag_init = _pag_pretotalmono.IndexOf("A3-Tipo personalizado 6</p></td><td><p>") + "A3-Tipo personalizado 6</p></td><td><p>".Length;
                    _pag_end = _pag_pretotalmono.IndexOf("</p></td>", _pag_init);
                    _usoA3 = _pag_pretotalmono.Substring(_pag_init, _pag_end - _pag_init).Replace(" ", "");

                    _counter.Mono += Convert.ToInt32(_usoA3);
                }
                catch (Exception) { }

                try//Tabela de papel personalizada a3 tipo 2
                {
                    _pag_init = _pag_pretotalmono.IndexOf("A3-Tipo personalizado 2</p></td><td><p>") + "A3-Tipo personalizado 2</p></td><td><p>".Length;
                    _pag_end = _pag_pretotalmono.IndexOf("</p></td>", _pag_init);
                    _usoA3 = _pag_pretotalmono.Substring(_pag_init, _pag_end - _pag_init).Replace(" ", "");

                    _counter.Mono += Convert.ToInt32(_usoA3);
                }
                catch (Exception) { }

                // With a colour section the same rows are read again from it and Total becomes
                // mono plus colour; without one, Total equals mono. The colour plain-paper row is
                // not in its own try block, so an exception there reaches the outer catch and
                // drops the whole A3 counter, mono part included.
                if (_pag_pretotalcolor != "")
                {
                    _pag_init = _pag_pretotalcolor.IndexOf("A3-Papel normal</p></td><td><p>") + "A3-Papel normal</p></td><td><p>".Length;
                    _pag_end = _pag_pretotalcolor.IndexOf("</p></td>", _pag_init);
                    _usoA3 = _pag_pretotalcolor.Substring(_pag_init, _pag_end - _pag_init).Replace(" ", "");
                    _counter.Color = Convert.ToInt32(_usoA3);

                    try//Tabela de papel personalizada a3 tipo 6
                    {
                        _pag_init = _pag_pretotalcolor.IndexOf("A3-Tipo personalizado 6</p></td><td><p>") + "A3-Tipo personalizado 6</p></td><td><p>".Length;
                        _pag_end = _pag_pretotalcolor.IndexOf("</p></td>", _pag_init);
                        _usoA3 = _pag_pretotalcolor.Substring(_pag_init, _pag_end - _pag_init).Replace(" ", "");

                        _counter.Color += Convert.ToInt32(_usoA3);
                    }
                    catch (Exception) { }

                    try//Tabela de papel personalizada a3 tipo 2
                    {
                        _pag_init = _pag_pretotalcolor.IndexOf("A3-Tipo personalizado 2</p></td><td><p>") + "A3-Tipo personalizado 2</p></td><td><p>".Length;
                        _pag_end = _pag_pretotalcolor.IndexOf("</p></td>", _pag_init);
                        _usoA3 = _pag_pretotalcolor.Substring(_pag_init, _pag_end - _pag_init).Replace(" ", "");

                        _counter.Color += Convert.ToInt32(_usoA3);
                    }
                    catch (Exception) { }

                    _counter.Total = _counter.Mono + _counter.Color;
                }
                else
                {
                    _counter.Total = _counter.Mono;
                }

                _counters.Add(_counter);
            }
            catch
            {
            }
            #endregion
            #region Impressão em A4.
            try
            {
                // A4 repeats the A3 steps and also adds the Cartulina row, in both the mono and
                // the colour part.
                _pag_init = _pag_pretotalmono.IndexOf("A4-Papel normal</p></td><td><p>") + "A4-Papel normal</p></td><td><p>".Length;
                _pag_end = _pag_pretotalmono.IndexOf("</p></td>", _pag_init);
                string _usoA3 = _pag_pretotalmono.Substring(_pag_init, _pag_end - _pag_init).Replace(" ", "");

                Counter _counter = new Counter();
                _counter.Type = CounterType.PrintBwA4Sheet;
                _counter.Mono = Convert.ToInt32(_usoA3);

                try//Tabela de papel personalizada a4 tipo 6
                {
                    _pag_init = _pag_pretotalmono.IndexOf("A4-Tipo personalizado 6</p></td><td><p>") + "A4-Tipo personalizado 6</p></td><td><p>".Length;
                    _pag_end = _pag_pretotalmono.IndexOf("</p></td>", _pag_init);
                    _usoA3 = _pag_pretotalmono.Substring(_pag_init, _pag_end - _pag_init).Replace(" ", "");

                    _counter.Mono += Convert.ToInt32(_usoA3);
                }
                catch (Exception) { }

                try//Tabela de papel personalizada a4 tipo 2
                {
                    _pag_init = _pag_pretotalmono.IndexOf("A4-Tipo personalizado 2</p></td><td><p>") + "A4-Tipo personalizado 2</p></td><td><p>".Length;
                    _pag_end = _pag_pretotalmono.IndexOf("</p></td>", _pag_init);
                    _usoA3 = _pag_pretotalmono.Substring(_pag_init, _pag_end - _pag_init).Replace(" ", "");

                    _counter.Mono += Convert.ToInt32(_usoA3);
                }
                catch (Exception) { }

                try//Tabela de papel personalizada a4 cartulina
                {
                    _pag_init = _pag_pretotalmono.IndexOf("A4-Cartulina</p></td><td><p>") + "A4-Cartulina</p></td><td><p>".Length;
                    _pag_end = _pag_pretotalmono.IndexOf("</p></td>", _pag_init);
                    _usoA3 = _pag_pretotalmono.Substring(_pag_init, _pag_end - _pag_init).Replace(" ", "");

                    _counter.Mono += Convert.ToInt32(_usoA3);
                }
                catch (Exception) { }

                // The same rule as for A3 applies: a failing colour plain-paper row discards the
                // A4 counter entirely.
                if (_pag_pretotalcolor != "")
                {
                    _pag_init = _pag_pretotalcolor.IndexOf("A4-Papel normal</p></td><td><p>") + "A4-Papel normal</p></td><td><p>".Length;
                    _pag_end = _pag_pretotalcolor.IndexOf("</p></td>", _pag_init);
                    _usoA3 = _pag_pretotalcolor.Substring(_pag_init, _pag_end - _pag_init).Replace(" ", "");
                    _counter.Color = Convert.ToInt32(_usoA3);

                    try//Tabela de papel personalizada a4 tipo 6
                    {
                        _pag_init = _pag_pretotalcolor.IndexOf("A4-Tipo personalizado 6</p></td><td><p>") + "A4-Tipo personalizado 6</p></td><td><p>".Length;
                        _pag_end = _pag_pretotalcolor.IndexOf("</p></td>", _pag_init);
                        _usoA3 = _pag_pretotalcolor.Substring(_pag_init, _pag_end - _pag_init).Replace(" ", "");

                        _counter.Color += Convert.ToInt32(_usoA3);
                    }
                    catch (Exception) { }

                    try//Tabela de papel personalizada a4 tipo 2
                    {
                        _pag_init = _pag_pretotalcolor.IndexOf("A4-Tipo personalizado 2</p></td><td><p>") + "A4-Tipo personalizado 2</p></td><td><p>".Length;
                        _pag_end = _pag_pretotalcolor.IndexOf("</p></td>", _pag_init);
                        _usoA3 = _pag_pretotalcolor.Substring(_pag_init, _pag_end - _pag_init).Replace(" ", "");

                        _counter.Color += Convert.ToInt32(_usoA3);
                    }
                    catch (Exception) { }

                    try//Tabela de papel personalizada a4 cartulina
                    {
                        _pag_init = _pag_pretotalcolor.IndexOf("A4-Cartulina</p></td><td><p>") + "A4-Cartulina</p></td><td><p>".Length;
                        _pag_end = _pag_pretotalcolor.IndexOf("</p></td>", _pag_init);
                        _usoA3 = _pag_pretotalcolor.Substring(_pag_init, _pag_end - _pag_init).Replace(" ", "");

                        _counter.Color += Convert.ToInt32(_usoA3);
                    }
                    catch (Exception) { }

                    _counter.Total = _counter.Mono + _counter.Color;
                }
                else
                {
                    _counter.Total = _counter.Mono;
                }

                _counters.Add(_counter);
            }
            catch
            {
            }
            #endregion

            #region Impressão em A5.
            try
            {
                // A5 uses the plain, type 6 and type 2 rows, like A3.
                _pag_init = _pag_pretotalmono.IndexOf("A5-Papel normal</p></td><td><p>") + "A5-Papel normal</p></td><td><p>".Length;
                _pag_end = _pag_pretotalmono.IndexOf("</p></td>", _pag_init);
                string _usoA5 = _pag_pretotalmono.Substring(_pag_init, _pag_end - _pag_init).Replace(" ", "");

                Counter _counter = new Counter();
                _counter.Type = CounterType.PrintBwA5Sheet;
                _counter.Mono = Convert.ToInt32(_usoA5);

                try//Tabela de papel personalizada a5 tipo 6
                {
                    _pag_init = _pag_pretotalmono.IndexOf("A5-Tipo personalizado 6</p></td><td><p>") + "A5-Tipo personalizado 6</p></td><td><p>".Length;
                    _pag_end = _pag_pretotalmono.IndexOf("</p></td>", _pag_init);
                    _usoA5 = _pag_pretotalmono.Substring(_pag_init, _pag_end - _pag_init).Replace(" ", "");

                    _counter.Mono += Convert.ToInt32(_usoA5);
                }
                catch (Exception) { }

                try//Tabela de papel personalizada a5 tipo 2
                {
                    _pag_init = _pag_pretotalmono.IndexOf("A5-Tipo personalizado 2</p></td><td><p>") + "A5-Tipo personalizado 2</p></td><td><p>".Length;
                    _pag_end = _pag_pretotalmono.IndexOf("</p></td>", _pag_init);
                    _usoA5 = _pag_pretotalmono.Substring(_pag_init, _pag_end - _pag_init).Replace(" ", "");

                    _counter.Mono += Convert.ToInt32(_usoA5);
                }
                catch (Exception) { }

                if (_pag_pretotalcolor != "")
                {
                    _pag_init = _pag_pretotalcolor.IndexOf("A5-Papel normal</p></td><td><p>") + "A5-Papel normal</p></td><td><p>".Length;
                    _pag_end = _pag_pretotalcolor.IndexOf("</p></td>", _pag_init);
                    _usoA5 = _pag_pretotalcolor.Substring(_pag_init, _pag_end - _pag_init).Replace(" ", "");
                    _counter.Color = Convert.ToInt32(_usoA5);

                    try//Tabela de papel personalizada a5 tipo 6
                    {
                        _pag_init = _pag_pretotalcolor.IndexOf("A5-Tipo personalizado 6</p></td><td><p>") + "A5-Tipo personalizado 6</p></td><td><p>".Length;
                        _pag_end = _pag_pretotalcolor.IndexOf("</p></td>", _pag_init);
                        _usoA5 = _pag_pretotalcolor.Substring(_pag_init, _pag_end - _pag_init).Replace(" ", "");

                        _counter.Color += Convert.ToInt32(_usoA5);
                    }
                    catch (Exception) { }

                    try//Tabela de papel personalizada a5 tipo 2
                    {
                        _pag_init = _pag_pretotalcolor.IndexOf("A5-Tipo personalizado 2</p></td><td><p>") + "A5-Tipo personalizado 2</p></td><td><p>".Length;
                        _pag_end = _pag_pretotalcolor.IndexOf("</p></td>", _pag_init);
                        _usoA5 = _pag_pretotalcolor.Substring(_pag_init, _pag_end - _pag_init).Replace(" ", "");

                        _counter.Color += Convert.ToInt32(_usoA5);
                    }
                    catch (Exception) { }

                    _counter.Total = _counter.Mono + _counter.Color;
                }
                else
                {
                    _counter.Total = _counter.Mono;
                }

                _counters.Add(_counter);
            }
            catch
            {
            }
            #endregion

            #region Impressão em Legal.
            try
            {
                // Legal, Ejecutivo and Carta add only the type 6 custom row to the plain one, in
                // both parts.
                _pag_init = _pag_pretotalmono.IndexOf("Legal-Papel normal</p></td><td><p>") + "Legal-Papel normal</p></td><td><p>".Length;
                _pag_end = _pag_pretotalmono.IndexOf("</p></td>", _pag_init);
                string _usoA3 = _pag_pretotalmono.Substring(_pag_init, _pag_end - _pag_init).Replace(" ", "");

                Counter _counter = new Counter();
                _counter.Type = CounterType.PrintBwALegalSheet;
                _counter.Mono = Convert.ToInt32(_usoA3);

                try//Tabela de papel personalizada Legal tipo 6
                {
                    _pag_init = _pag_pretotalmono.IndexOf("Legal-Tipo personalizado 6</p></td><td><p>") + "Legal-Tipo personalizado 6</p></td><td><p>".Length;
                    _pag_end = _pag_pretotalmono.IndexOf("</p></td>", _pag_init);
                    _usoA3 = _pag_pretotalmono.Substring(_pag_init, _pag_end - _pag_init).Replace(" ", "");

                    _counter.Mono += Convert.ToInt32(_usoA3);
                }
                catch (Exception) { }

                if (_pag_pretotalcolor != "")
                {
                    _pag_init = _pag_pretotalcolor.IndexOf("Legal-Papel normal</p></td><td><p>") + "Legal-Papel normal</p></td><td><p>".Length;
                    _pag_end = _pag_pretotalcolor.IndexOf("</p></td>", _pag_init);
                    _usoA3 = _pag_pretotalcolor.Substring(_pag_init, _pag_end - _pag_init).Replace(" ", "");
                    _counter.Color = Convert.ToInt32(_usoA3);

                    try//Tabela de papel personalizada Legal tipo 6
                    {
                        _pag_init = _pag_pretotalcolor.IndexOf("Legal-Tipo personalizado 6</p></td><td><p>") + "Legal-Tipo personalizado 6</p></td><td><p>".Length;
                        _pag_end = _pag_pretotalcolor.IndexOf("</p></td>", _pag_init);
                        _usoA3 = _pag_pretotalcolor.Substring(_pag_init, _pag_end - _pag_init).Replace(" ", "");

                        _counter.Color += Convert.ToInt32(_usoA3);
                    }
                    catch (Exception) { }

                    _counter.Total = _counter.Mono + _counter.Color;
                }
                else
                {
                    _counter.Total = _counter.Mono;
                }

                _counters.Add(_counter);
            }
            catch
            {
            }
            #endregion

            #region Impressão em Ejecutivo.
            try
            {
                // Same steps as Legal, stored as PrintBwExecSheet.
                _pag_init = _pag_pretotalmono.IndexOf("Ejecutivo-Papel normal</p></td><td><p>") + "Ejecutivo-Papel normal</p></td><td><p>".Length;
                _pag_end = _pag_pretotalmono.IndexOf("</p></td>", _pag_init);
                string _usoA3 = _pag_pretotalmono.Substring(_pag_init, _pag_end - _pag_init).Replace(" ", "");

                Counter _counter = new Counter();
                _counter.Type = CounterType.PrintBwExecSheet;
                _counter.Mono = Convert.ToInt32(_usoA3);

                try//Tabela de papel personalizada Ejecutivo tipo 6
                {
                    _pag_init = _pag_pretotalmono.IndexOf("Ejecutivo-Tipo personalizado 6</p></td><td><p>") + "Ejecutivo-Tipo personalizado 6</p></td><td><p>".Length;
                    _pag_end = _pag_pretotalmono.IndexOf("</p></td>", _pag_init);
                    _usoA3 = _pag_pretotalmono.Substring(_pag_init, _pag_end - _pag_init).Replace(" ", "");

                    _counter.Mono += Convert.ToInt32(_usoA3);
                }
                catch (Exception) { }

                if (_pag_pretotalcolor != "")
                {
                    _pag_init = _pag_pretotalcolor.IndexOf("Ejecutivo-Papel normal</p></td><td><p>") + "Ejecutivo-Papel normal</p></td><td><p>".Length;
                    _pag_end = _pag_pretotalcolor.IndexOf("</p></td>", _pag_init);
                    _usoA3 = _pag_pretotalcolor.Substring(_pag_init, _pag_end - _pag_init).Replace(" ", "");
                    _counter.Color = Convert.ToInt32(_usoA3);

                    try//Tabela de papel personalizada Ejecutivo tipo 6
                    {
                        _pag_init = _pag_pretotalcolor.IndexOf("Ejecutivo-Tipo personalizado 6</p></td><td><p>") + "Ejecutivo-Tipo personalizado 6</p></td><td><p>".Length;
                        _pag_end = _pag_pretotalcolor.IndexOf("</p></td>", _pag_init);
                        _usoA3 = _pag_pretotalcolor.Substring(_pag_init, _pag_end - _pag_init).Replace(" ", "");

                        _counter.Color += Convert.ToInt32(_usoA3);
                    }
                    catch (Exception) { }

                    _counter.Total = _counter.Mono + _counter.Color;
                }
                else
                {
                    _counter.Total = _counter.Mono;
                }

                _counters.Add(_counter);
            }
            catch
            {
            }
            #endregion

            #region Impressão em Carta.
            try
            {
                // Same steps again, stored as PrintBwTabSheet.
                _pag_init = _pag_pretotalmono.IndexOf("Carta-Papel normal</p></td><td><p>") + "Carta-Papel normal</p></td><td><p>".Length;
                _pag_end = _pag_pretotalmono.IndexOf("</p></td>", _pag_init);
                string _usoA3 = _pag_pretotalmono.Substring(_pag_init, _pag_end - _pag_init).Replace(" ", "");

                Counter _counter = new Counter();
                _counter.Type = CounterType.PrintBwTabSheet;
                _counter.Mono = Convert.ToInt32(_usoA3);

                try//Tabela de papel personalizada Carta tipo 6
                {
                    _pag_init = _pag_pretotalmono.IndexOf("Carta-Tipo personalizado 6</p></td><td><p>") + "Carta-Tipo personalizado 6</p></td><td><p>".Length;
                    _pag_end = _pag_pretotalmono.IndexOf("</p></td>", _pag_init);
                    _usoA3 = _pag_pretotalmono.Substring(_pag_init, _pag_end - _pag_init).Replace(" ", "");

                    _counter.Mono += Convert.ToInt32(_usoA3);
                }
                catch (Exception) { }

                if (_pag_pretotalcolor != "")
                {
                    _pag_init = _pag_pretotalcolor.IndexOf("Carta-Papel normal</p></td><td><p>") + "Carta-Papel normal</p></td><td><p>".Length;
                    _pag_end = _pag_pretotalcolor.IndexOf("</p></td>", _pag_init);
                    _usoA3 = _pag_pretotalcolor.Substring(_pag_init, _pag_end - _pag_init).Replace(" ", "");
                    _counter.Color = Convert.ToInt32(_usoA3);

                    try//Tabela de papel personalizada Carta tipo 6
                    {
                        _pag_init = _pag_pretotalcolor.IndexOf("Carta-Tipo personalizado 6</p></td><td><p>") + "Carta-Tipo personalizado 6</p></td><td><p>".Length;
                        _pag_end = _pag_pretotalcolor.IndexOf("</p></td>", _pag_init);
                        _usoA3 = _pag_pretotalcolor.Substring(_pag_init, _pag_end - _pag_init).Replace(" ", "");

                        _counter.Color += Convert.ToInt32(_usoA3);
                    }
                    catch (Exception) { }

                    _counter.Total = _counter.Mono + _counter.Color;
                }
                else
                {
                    _counter.Total = _counter.Mono;
                }

                _counters.Add(_counter);
            }
            catch
            {
            }
            #endregion
            #endregion

            #region Contador de impressão duplex.
            try
            {
                // Searches a lower-cased copy of the page so label case does not matter, and cuts
                // the value from the original html at the offsets found. The +16 skips the 16
                // characters of </p></td><td><p> to land on the value.
                _pag_init = html.ToLower().IndexOf("mputo de hojas de papel");
                // hojas cargadas is looked up only after the sheet-count heading, whereas caras
                // cargadas below is taken as its first occurrence on the page.
                _pag_init = html.ToLower().IndexOf("hojas cargadas", _pag_init);
                _pag_init = html.ToLower().IndexOf("</p></td><td><p>", _pag_init) + 16;
                _pag_end = html.ToLower().IndexOf("</p></td>", _pag_init);
                int _paginas = Convert.ToInt32(html.Substring(_pag_init, _pag_end - _pag_init).Replace(" ", ""));

                _pag_init = html.ToLower().IndexOf("caras cargadas");
                _pag_init = html.ToLower().IndexOf("</p></td><td><p>", _pag_init) + 16;
                _pag_end = html.ToLower().IndexOf("</p></td>", _pag_init);
                int _caras = Convert.ToInt32(html.Substring(_pag_init, _pag_end - _pag_init).Replace(" ", ""));

                //Calculo do contador de PB
                if (_caras > _paginas)
                {
                    // The duplex total is twice the excess of sides over sheets: 1300 sides over
                    // 1000 sheets gives (1300 - 1000) * 2 = 600.
                    Counter _counter = new Counter(CounterType.PrintBwDuplexSheet);
                    _counter.Total = (_caras - _paginas) * 2;
                    _counters.Add(_counter);
                }
                else
                {
                    // Equal or fewer sides than sheets throws into the empty catch below, so no
                    // duplex counter is added and the method goes on.
                    throw new System.Exception("Valores inválidos para calculo de contador duplex.");
                }
            }
            catch
            {
            }
            #endregion

            #region Contadores de digitalizações por origem.
            try
            {
                // The network scan figure is the cell after the first red text following the uso
                // de esc heading; it is stored as ScannedEmailBwTotal.
                _pag_init = html.ToLower().IndexOf("uso de esc");
                _pag_init = html.ToLower().IndexOf("red", _pag_init);
                _pag_init = html.ToLower().IndexOf("</p></td><td><p>", _pag_init) + 16;
                _pag_end = html.ToLower().IndexOf("</p></td>", _pag_init);
                string _valorScan_Rede = html.Substring(_pag_init, _pag_end - _pag_init).Replace(" ", "");
                Counter _contScan_Rede2 = new Counter(CounterType.ScannedEmailBwTotal);
                _contScan_Rede2.Total = Convert.ToInt32(_valorScan_Rede);
                _counters.Add(_contScan_Rede2);
            }
            catch
            {
            }
            #endregion

            // The list holds only the counters whose blocks succeeded, in the order the blocks
            // ran.
            return _counters;
        }

        /// <summary>
        /// Reads the option marked selected in the named select element of the lower-cased general
        /// page and maps its text to a Language. Matching is by substring in the order English,
        /// Spanish, Portuguese, so the first name found wins; text naming none of them gives
        /// Unknown.
        /// </summary>
        private Language GetLanguageHtmlParser(string html)
        {
            // A missing select or selected option leaves an index of -1, and the following IndexOf
            // with that start throws, so such a page ends LoadCountersList with an exception
            // rather than returning Unknown.
            System.Int32 _init = html.IndexOf("<select name=\"0.printer.1.14\">");
            System.Int32 _end = html.IndexOf("</select>", _init);
            string _html = html.Substring(_init, _end - _init);

            _init = _html.IndexOf("<option selected value=");
            _end = _html.IndexOf("</option>", _init);
            string _htmlIdioma = _html.Substring(_init, _end - _init);


            // A result above zero is required; index 0 could never hold the name, since the slice
            // begins with the option tag itself.
            if (_htmlIdioma.ToLower().IndexOf("english") > 0)
            {
                return Language.EN_EN;
            }
            else if (_htmlIdioma.ToLower().IndexOf("español") > 0)
            {
                return Language.ES_ES;
            }
            else if (_htmlIdioma.ToLower().IndexOf("português") > 0)
            {
                return Language.PT_BR;
            }
            else
            {
                return Language.Unknown;
            }
        }
    }
}
