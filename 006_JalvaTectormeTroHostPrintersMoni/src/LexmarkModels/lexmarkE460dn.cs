/*
 * Model profile that reads counters from the printer's embedded web page instead of SNMP. It
 * parses a Portuguese-language statistics report by locating fixed label text and cutting out the
 * value that follows. Counter loading fetches the page, authenticating when credentials are set,
 * and replaces the device's counter list with the parser's result. The parser works section by
 * section inside separate try blocks, so a missing or changed section usually just drops that
 * counter; only a missing first section falls back to the base loader. SetSupplies adjusts an
 * existing supply list using values from an HtmlHelper and NPAP.
 */
using System;
using System.Collections.Generic;
using System.Net;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels.LexmarkWebParser;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels {
    public class lexmarkE460dn : LexmarkStatistics, ILexmarkSupplySetter {
        /// <summary>
        /// Built once in the constructor from AddressName and used only for the unauthenticated
        /// request.
        /// </summary>
        String _urlDeviceStatistics;

        public lexmarkE460dn(tormeTro.Host.Business.PrinterDevice printerDevice) {
            _printerDevice = printerDevice;
            _urlDeviceStatistics = "http://" + printerDevice.AddressName + "/cgi-bin/dynamic/printer/config/reports/devicestatistics.html";
        }

        public override void GetIsCopier() {
            _printerDevice.IsCopier = false;
        }

        public override void GetIsFax() {
            _printerDevice.IsFax = false;
        }

        public override void GetIsColor() {
            _printerDevice.IsColor = false;
        }

        public override void GetIsDuplex() {
            _printerDevice.IsDuplex = true;
        }
        public override void GetIsScan() {
            _printerDevice.IsScan = false;
        }
        public override void LoadCountersList() {
            String html = "";

            // Credentials count as set if either the user name or the password is non-empty.
            // DoAuth then receives the resolved IP address rather than the URL built in the
            // constructor.
            if (_printerDevice.HttpCredential.UserName != "" || _printerDevice.HttpCredential.Password != "") {
                html = DoAuth(_printerDevice.IpAddressResolved);
            } else {
                // The request carries a fixed lexlang cookie, and whatever HTML comes back goes to
                // the same Portuguese parser as the authenticated path.
                HttpInspector httpInspector = new HttpInspector(_urlDeviceStatistics, new Cookie[] { new Cookie("lexlang", "16") });
                html = httpInspector.RequestHTML();    
            }

            // The whole list is replaced with the parser's result rather than merged into it.
            _printerDevice.CountersList = GetCountersListHtmlParserInPortuguese(html);
        }
        /// <summary>
        /// Only the first supply whose description, lowercased with spaces removed, contains
        /// "kitmanu" is treated as the maintenance kit.
        /// </summary>
        public void SetSupplies(HtmlHelper parser, List<tormeTro.Host.Business.Supplies.Supply> supplies) {
            Supply kitManute = null;
            for (int i = 0; i < supplies.Count; i++) {
                if (supplies[i].Description.ToLower().Replace(" ", string.Empty).Contains("kitmanu")) {
                    kitManute = supplies[i];
                    break;
                }
            }

            if (kitManute != null) {
                // Values are taken only if the parser finds one to the right of "Maintenance". The
                // level is then scaled from the percentage: MaxCapacity 20000 and StatusRemain 35
                // give Level 7000.
                if (parser.GetValueAtRigthOf("Maintenance")) {
                    kitManute.StatusRemain = parser.ValueBuffer;
                    kitManute.Level = (kitManute.MaxCapacity * kitManute.StatusRemain)/100;
                    kitManute.Type = SupplyType.CleaningKit;
                }
            }

/*Tempo de vida de Fusor, até Homolação será utilizado Drum conforme reunião da equipe **/
            foreach (tormeTro.Host.Business.Supplies.Supply supply in supplies) {
                // Every supply whose description contains "fusor" is relabelled Drum, with
                // MaxCapacity and Level set to -2. Its remaining-status comes from the last entry
                // of a fresh NPAP status list, and a new NPAP query is made for each such supply.
                if (supply.Description.ToLower().Contains("fusor")) {
                    var npapHelper = new NpapHelper(_printerDevice.IpAddressResolved);
                    var suppliesStatus = npapHelper.GetAllSuppliesStatus();
                    supply.Description = "Drum";
                    supply.MaxCapacity = -2;
                    supply.Level = -2;
                    supply.StatusRemain = suppliesStatus[suppliesStatus.Count - 1];
                }
            }
        }
        /// <summary>
        /// Returns counters parsed from the report HTML, keeping only those with a positive Total.
        /// A later section that fails leaves the counters from earlier sections in place.
        /// </summary>
        List<Counter> GetCountersListHtmlParserInPortuguese(String html) {
            List<Counter> countersList = new List<Counter>();
            int pInicial = 0, pFinal = 0;
            string buffer = string.Empty;
            Counter counter= new Counter();

            string buffer_duplex, buffer_monochrome, buffer_scanner;

            try {
                // The first section bounds all later section searches: buffer runs from the
                // sides-count heading to the next </table>. If the heading is missing, IndexOf
                // gives -1 and Substring throws, which reaches the fallback below.
                pInicial = html.ToLower().IndexOf("contagem lados de m");
                pFinal = html.ToLower().IndexOf("</table>", pInicial);
                buffer = html.Substring(pInicial, (pFinal - pInicial));

                // The selected-sides value becomes the CountBw counter. Spaces are removed first,
                // so grouped digits such as "12 345" convert to 12345.
                pInicial = buffer.IndexOf("Lados selecionados</p></td><td><p>") + "Lados selecionados</p></td><td><p>".Length;
                pFinal = buffer.IndexOf("</p></td>", pInicial);
                var total = buffer.Substring(pInicial, (pFinal - pInicial)).Replace(" ", "");

                counter = new Counter(CounterType.CountBw);
                counter.Total = Convert.ToInt32(total);
                if (counter.Total > 0) {
                    countersList.Add(counter);
                }
            } catch {
                // Falls back to the base counter loader and returns the device's counter list as
                // it stands afterwards. LoadCountersList then assigns that same list back to the
                // device.
                base.LoadCountersList();
                return _printerDevice.CountersList;
            }

            try {
                pInicial = buffer.IndexOf("<b>Imprimir</b></p></td><td><p>");
                // Adding 60 extends the slice past the Total label so that its value lies inside
                // bufferPrint. If that runs beyond buffer, Substring throws and this counter is
                // skipped.
                pFinal = buffer.IndexOf("Total</p></td><td><p>", pInicial) + 60;
                var bufferPrint = buffer.Substring(pInicial, (pFinal - pInicial));

                // The full label length is added to where "Monocrom" starts, so the accented
                // letter's encoding does not matter as long as it occupies one character. A stray
                // ">" left by a start one character early is stripped.
                pInicial = bufferPrint.IndexOf("Monocrom") + "Monocrom?tica</p></td><td><p>".Length;
                pFinal = bufferPrint.IndexOf("</p></td>", pInicial);
                var mono = bufferPrint.Substring(pInicial, (pFinal - pInicial)).Replace(" ", "").Replace(">","");

                pInicial = bufferPrint.IndexOf("Total</p></td><td><p>") + "Total</p></td><td><p>".Length;
                pFinal = bufferPrint.IndexOf("</p></td>", pInicial);
                var total = bufferPrint.Substring(pInicial, (pFinal-pInicial)).Replace(" ","");

                counter = new Counter(CounterType.Total);
                counter.Total = Convert.ToInt32(total);
                counter.Mono = Convert.ToInt32(mono);
                // Color is whatever is not mono: Total 1200 and Mono 1150 give Color 50.
                counter.Color = counter.Total - counter.Mono;

                if (counter.Total > 0) {
                    countersList.Add(counter);
                }
            } catch { }
            try {
                // The fax section repeats the print logic on its own slice of buffer and is stored
                // as an AnyFax counter.
                pInicial = buffer.IndexOf("<b>Fax</b></p></td><td><p>");
                pFinal = buffer.IndexOf("Total</p></td><td><p>", pInicial) + 60;
                var bufferFax = buffer.Substring(pInicial, (pFinal - pInicial));

                pInicial = bufferFax.IndexOf("Monocrom") + "Monocromatica</p></td><td><p>".Length;
                pFinal = bufferFax.IndexOf("</p></td>", pInicial);
                var mono = bufferFax.Substring(pInicial, (pFinal - pInicial)).Replace(" ", "").Replace(">", "");

                pInicial = bufferFax.IndexOf("Total</p></td><td><p>") + "Total</p></td><td><p>".Length;
                pFinal = bufferFax.IndexOf("</p></td>", pInicial);
                var total = bufferFax.Substring(pInicial,(pFinal-pInicial)).Replace(" ","");

                counter = new Counter(CounterType.AnyFax);
                counter.Total = Convert.ToInt32(total);
                counter.Mono = Convert.ToInt32(mono);
                counter.Color = counter.Total - counter.Mono;

                if (counter.Total > 0) {
                    countersList.Add(counter);
                }
            } catch { }
            try {
                // The copy section repeats the same logic, keyed on the end of its heading, and is
                // stored as an AnyCopy counter.
                pInicial = buffer.IndexOf("pia</b></p></td><td><p>");
                pFinal = buffer.IndexOf("Total</p></td><td><p>", pInicial) + 60;
                var bufferCopy = buffer.Substring(pInicial, (pFinal - pInicial));

                pInicial = bufferCopy.IndexOf("Monocrom") + "Monocromatica</p></td><td><p>".Length;
                pFinal = bufferCopy.IndexOf("</p></td>", pInicial);
                var mono = bufferCopy.Substring(pInicial, (pFinal - pInicial)).Replace(" ", "").Replace(">", "");

                pInicial = bufferCopy.IndexOf("Total</p></td><td><p>") + "Total</p></td><td><p>".Length;
                pFinal = bufferCopy.IndexOf("</p></td>", pInicial);
                var total = bufferCopy.Substring(pInicial, (pFinal - pInicial)).Replace(" ", "");

                counter = new Counter(CounterType.AnyCopy);
                counter.Total = Convert.ToInt32(total);
                counter.Mono = Convert.ToInt32(mono);
                counter.Color = counter.Total - counter.Mono;

                if (counter.Total > 0) {
                    countersList.Add(counter);
                }
            } catch { }

            // Both slices start empty, so ParseCounters still receives strings when the
            // colored-sides section is missing.
            buffer_duplex = "";
            buffer_monochrome="";

            try {
                // Each slice runs from its heading to the next "total". If the first heading is
                // missing, the method returns early and skips the web-parser, duplex and scan
                // counters.
                pInicial = buffer.ToLower().IndexOf("ticos impressos</b></p></td><td><p>");
                pFinal = buffer.ToLower().IndexOf("total", pInicial);
                
                buffer_duplex = buffer.Substring(pInicial,pFinal-pInicial);
                
                try {
                    pInicial = buffer.ToLower().IndexOf("lados coloridos impressos</b></p></td><td><p>");
                    pFinal = buffer.ToLower().IndexOf("total", pInicial);
                    
                    buffer_monochrome = buffer.Substring(pInicial, pFinal-pInicial);
                }catch{}

            } catch {
                return countersList;
            }

            // CountersWebParser receives both slices, and its counters are appended to those found
            // so far.
            var countersListWebParser = new CountersWebParser();
            countersList.AddRange(countersListWebParser.ParseCounters(buffer_duplex, buffer_monochrome));



// contadores duplex total de páginas que foram impressas em modo duplex = ((Contagem de lados de mídia usados - Contagem de página usada)*2)

            try {
                // Works on the full html, not buffer. The page count follows the sheets heading
                // and the used-pages label, and the sides count follows the first "lados
                // selecionados". The 16 is the length of the cell separator skipped to reach each
                // value.
                pInicial = html.ToLower().IndexOf("contagem folhas de m");
                pInicial = html.ToLower().IndexOf("ginas usadas", pInicial);
                pInicial = html.ToLower().IndexOf("</p></td><td><p>", pInicial) + 16;
                pFinal = html.ToLower().IndexOf("</p></td>", pInicial);

                var page = Convert.ToInt32(html.Substring(pInicial, (pFinal - pInicial)).Replace(" ",""));

                pInicial = html.ToLower().IndexOf("lados selecionados");
                pInicial = html.ToLower().IndexOf("</p></td><td><p>", pInicial) + 16;
                pFinal = html.ToLower().IndexOf("</p></td>", pInicial);

                var lados = Convert.ToInt32(html.Substring(pInicial, (pFinal - pInicial)).Replace(" ", ""));

                // Each sheet printed on both sides adds one extra side, so duplex pages are twice
                // the surplus: 1500 sides over 1000 sheets give 1000. When sides do not exceed
                // sheets, the thrown exception is swallowed by the catch below and no duplex
                // counter is added.
                if (lados > page) {
                    counter = new Counter(CounterType.Duplex);
                    counter.Total = (lados - page) * 2;
                    if (counter.Total > 0) {
                        countersList.Add(counter);   
                    }
                } else {
                    throw new Exception("Valores inválidos para calculo de contador duplex.");
                }
            } catch { }
            // The same scanning heading is passed to each call with a different row label, and
            // every call receives the shared countersList. The network, direct USB and local rows
            // all use CounterType.AnyScaned.
            buffer_scanner = "uso de digitaliza";

            getCounterInHtmlWhere(html, buffer_scanner, "pia", CounterType.CopyScaned, false, false, countersList);
            getCounterInHtmlWhere(html, buffer_scanner, "fax", CounterType.FaxScaned, false, false, countersList);
            getCounterInHtmlWhere(html, buffer_scanner, "rede", CounterType.AnyScaned, false, false, countersList);
            getCounterInHtmlWhere(html, buffer_scanner, "usb direta", CounterType.AnyScaned, false, false, countersList);
            getCounterInHtmlWhere(html, buffer_scanner, "local", CounterType.AnyScaned, false, false, countersList);

            return countersList;
        }
    }
}
