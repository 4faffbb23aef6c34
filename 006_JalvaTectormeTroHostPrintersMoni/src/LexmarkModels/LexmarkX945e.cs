/*
 * Reads the device's statistics web page over HTTP and turns it into the Counter list stored on
 * the printer device. The constructor builds the page address from the resolved IP.
 * LoadCountersList fetches the HTML with the device's HTTP credentials, checks that the page
 * carries the Portuguese labels the parser expects, and hands it to
 * GetCountersListHtmlParserInPortuguese. That parser cuts values out of the lower-cased HTML
 * between fixed label strings and closing tags, one section at a time: page count, print, copy,
 * colour/mono sides, duplex and scans. A page-count failure aborts the whole parse, while later
 * sections mostly log or swallow their errors and leave their counters out.
 */
using JalvaTec.Core.Net.Protocols;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.tormeTro.Host.Business;
using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    class LexmarkX945e : LexmarkStatistics
    {
        /// <summary>
        /// Built once in the constructor, so a later change to IpAddressResolved does not reach
        /// this instance.
        /// </summary>
        private string _urlDeviceStatistics;
        private TraceHelper _trace;

        public LexmarkX945e(PrinterDevice printerDevice)
        {
            // Uses the parameter rather than _printerDevice because the field is assigned on the
            // next line.
            _trace = new TraceHelper("Monitoration", printerDevice.AddressName);
            _printerDevice = printerDevice;

            _urlDeviceStatistics = "http://" + _printerDevice.IpAddressResolved + "/cgi-bin/dynamic/config/reports/devicestatistics.html";
        }

        public override void LoadCountersList()
        {
            // Dereferences HttpCredential directly, so the device must have credentials set before
            // this is called.
            HttpInspector httpInspector = new HttpInspector( _urlDeviceStatistics, _printerDevice.HttpCredential.UserName, _printerDevice.HttpCredential.Password);
			
			string resultHtml = httpInspector.RequestHTML();

            // Both labels are matched case-insensitively through ToLower. If either is missing,
            // the method throws and CountersList keeps its previous value.
            if (resultHtml.ToLower().IndexOf("contagem folhas de") > -1 && resultHtml.ToLower().IndexOf("imprimir") > -1)
            {                
                this._printerDevice.CountersList = GetCountersListHtmlParserInPortuguese(resultHtml);
            }
            else
            {
                throw new Exception("Pagina html do equipamento não encontra-se em portugues");
            }
        }

        List<Counter> GetCountersListHtmlParserInPortuguese(string html)
        {
            List<Counter> countersList = new List<Counter>();
            int startIndex = 0;
            int endIndex = 0;
            string tempTag = "";
            // A single variable is reused for every counter, and each section assigns a fresh
            // Counter before filling it.
            Counter counterLocal = new Counter();

            #region get page count total

            try
            {
                // tempTag becomes the lower-cased block from "contagem lados de" up to the next
                // "</table>". The print, copy and colour/mono sections search only inside it. If
                // the label is absent, IndexOf returns -1 and the following IndexOf or Substring
                // throws, which the catch below turns into a failed parse.
                startIndex = html.ToLower().IndexOf("contagem lados de");
                endIndex = html.ToLower().IndexOf("</table>", startIndex);

                tempTag = html.Substring(startIndex, endIndex - startIndex).ToLower();
                                

                // The mixed-case literal has the same length as the lower-case one searched for,
                // so the offset lands just after the label.
                startIndex = tempTag.IndexOf("lados selecionados</p></td>") + "Lados selecionados</P></TD>".Length;
                startIndex = tempTag.IndexOf("<p>", startIndex) + "<p>".Length;
                endIndex = tempTag.IndexOf("</p></td>", startIndex);
                // Spaces are stripped before conversion, so a cell holding "12 345" yields 12345.
                String counterPageCountStr = tempTag.Substring(startIndex, endIndex - startIndex).Replace(" ", "");

                counterLocal = new Counter(CounterType.PageCount);                
                counterLocal.Total = Convert.ToInt32( counterPageCountStr );
                
                // A zero page count is not added to the list, though parsing continues.
                if (counterLocal.Total > 0)
                {
                    countersList.Add(counterLocal);
                }
                
            }
            catch (Exception ex)
            {
                // When the block was never extracted, the whole page is traced so the failing
                // input can be inspected.
                if (tempTag == "")
                {
                    _trace.Write("Falha ao carregar contador geral: " + html);
                }
                else
                {
                    _trace.Write("Falha ao carregar contador geral: " + tempTag);
                }
                // This is the only section that rethrows, so no later counters are produced if the
                // page count cannot be read.
                throw new Exception("Falha ao buscar contador geral via web: " + ex.Message);
            }
            #endregion

            #region Get Print Counters

            try
            {                
                startIndex = tempTag.IndexOf("<b>imprimir</b></p></td>");
                // The slice ends 60 characters past the "total" label so that it also takes in the
                // value cell that follows it.
                endIndex = tempTag.IndexOf("total</p></td>", startIndex) + 60;
                                                
                string tagCounterPrint = tempTag.Substring(startIndex, endIndex - startIndex);
                _trace.Write("tagCounterPrint: "+ tagCounterPrint);

                // The offset skips the label plus the opening tags of the value cell, and any
                // leftover ">" is removed from the number before conversion.
                startIndex = tagCounterPrint.IndexOf("monocrom") + "Monocromática</p></td><td><p>".Length;
                endIndex = tagCounterPrint.IndexOf("</p></td>", startIndex);
                string counterPrintMono = tagCounterPrint.Substring(startIndex, endIndex - startIndex).Replace(" ", "").Replace(">", "");
                _trace.Write("counterPrintMono: " + counterPrintMono);

                startIndex = tagCounterPrint.IndexOf("total</p></td>") + "Total</p></td><td><p>".Length;
                endIndex = tagCounterPrint.IndexOf("</p></td>", startIndex);
                string counterPrintTotal = tagCounterPrint.Substring(startIndex, endIndex - startIndex).Replace(" ", "");
                _trace.Write("counterPrintTotal: " + counterPrintTotal);

                counterLocal = new Counter(CounterType.Impressao);
                counterLocal.Total = Convert.ToInt32(counterPrintTotal);
                _trace.Write(" c.Total: " + counterLocal.Total);
                counterLocal.Mono = Convert.ToInt32(counterPrintMono);
                _trace.Write(" c.Mono: "+ counterLocal.Mono);
                // Colour is derived rather than read. For example, Total 1000 and Mono 700 give
                // Color 300.
                counterLocal.Color = counterLocal.Total - counterLocal.Mono;

                if (counterLocal.Total > 0)
                {
                    countersList.Add(counterLocal);
                }                                    
            }
            catch
            {
                // A failure here is only traced, so print counters are simply absent and parsing
                // continues with copy.
                _trace.Write("Falha ao carregar contador print: " + tempTag);
            }
            #endregion

            #region Get Copy Counters

            try
            {
                // The label is matched by its tail only ("pia</b>…"), and the slice starts at the
                // first value paragraph after it.
                startIndex = tempTag.IndexOf("pia</b></p></td>");                                
                startIndex = tempTag.IndexOf("<p>", startIndex) + "<p>".Length;
                endIndex = tempTag.IndexOf("total</p></td>", startIndex) + 60;

                string tagCounterCopy = tempTag.Substring(startIndex, endIndex - startIndex);

                startIndex = tagCounterCopy.IndexOf("monocrom") + "Monocromatica</p></td>".Length;
                startIndex = tagCounterCopy.IndexOf("<p>", startIndex) + "<p>".Length;
                endIndex = tagCounterCopy.IndexOf("</p></td>", startIndex);
                string counterCopyMono = tagCounterCopy.Substring(startIndex, endIndex - startIndex).Replace(" ", "").Replace(">", "");

                startIndex = tagCounterCopy.IndexOf("total</p></td>") + "Total</p></td><td><p>".Length;
                endIndex = tagCounterCopy.IndexOf("</p></td>", startIndex);
                string counterCopyTotal = tagCounterCopy.Substring(startIndex, endIndex - startIndex).Replace(" ", "");
                
                counterLocal = new Counter(CounterType.Copiar);
                counterLocal.Total = Convert.ToInt32(counterCopyTotal);
                counterLocal.Mono = Convert.ToInt32(counterCopyMono);
                // Same derivation as print: Color = Total − Mono.
                counterLocal.Color = counterLocal.Total - counterLocal.Mono;

                if (counterLocal.Total > 0)
                {
                    countersList.Add(counterLocal);
                }     
            }
            catch 
            {
                _trace.Write("Falha ao carregar contador copy: " + tempTag);
            }
            #endregion

            #region GET COLOR/MONO
            // The colour slot stays "" when no coloured-sides row is found.
            String[] result = new String[] { "", "" };
            
            try
            {
                startIndex = tempTag.IndexOf("lados monocrom");
                endIndex = tempTag.IndexOf("total", startIndex);
                result[0] = tempTag.Substring(startIndex, endIndex - startIndex);

                // The nested try lets a page with no coloured-sides row still pass its mono row to
                // the parser.
                try
                {
                    startIndex = tempTag.IndexOf("lados coloridos");
                    endIndex = tempTag.IndexOf("total", startIndex);
                    result[1] = tempTag.Substring(startIndex, endIndex - startIndex);
                }
                catch
                {
                }
            }
            catch
            {
                // Returning here also skips the duplex and scan sections, so a page without a
                // mono-sides row yields only page, print and copy counters.
                return countersList;
            }

            LexmarkWebParser.CountersWebParser webparser = new LexmarkWebParser.CountersWebParser();
            

            // Whatever counters the parser builds from the two slices are appended after the ones
            // found above.
            countersList.AddRange(webparser.ParseCounters(result[0], result[1]));
            #endregion

            #region Calculo Duplex
            try
            {
                // This section searches the full page rather than tempTag. Positions found in the
                // lower-cased copy are used to cut the original html.
                startIndex = html.ToLower().IndexOf("contagem folhas de");
                startIndex = html.ToLower().IndexOf("ginas usadas</p></td>", startIndex) + "ginas usadas </p></td>".Length; ;
                startIndex = html.ToLower().IndexOf("<p>", startIndex) + "<p>".Length;
                endIndex = html.ToLower().IndexOf("</p></td>", startIndex);
                int pagecount = Convert.ToInt32(html.Substring(startIndex, endIndex - startIndex).Replace(" ", ""));

                startIndex = html.ToLower().IndexOf("lados selecionados</p></td>");
                startIndex = html.ToLower().IndexOf("<p>", startIndex) + "<p>".Length;
                endIndex = html.ToLower().IndexOf("</p></td>", startIndex);
                int sidecount = Convert.ToInt32(html.Substring(startIndex, endIndex - startIndex).Replace(" ", ""));

                // Example: 800 pages used and 1000 sides selected give a Duplex total of (1000 −
                // 800) × 2 = 400.
                if (sidecount > pagecount) //se sidecount maior que pagecount
                {
                    counterLocal = new Counter(CounterType.Duplex);
                    counterLocal.Total = ((sidecount - pagecount) * 2);
                                        
                    if (counterLocal.Total > 0)
                    {
                        countersList.Add(counterLocal);
                    }
                }
                else
                {
                    // This exception is caught by the empty catch below, so equal or smaller side
                    // counts simply leave Duplex out.
                    throw new Exception("Valores inválidos para calculo de contador duplex.");
                }
            }
            catch
            {
            }
            #endregion
            #region Digitalizações
            // All spaces and line breaks are removed, so the labels passed below are written
            // without spaces, e.g. "usodedigitaliza".
            string tempHtml = html.Replace("\r", "").Replace("\n", "").Replace(" ", "");
            string tempTagDigit = "usodedigitaliza";
            
            getCounterInHtmlWhere(tempHtml, tempTagDigit, "pia", CounterType.DigitalizarCopia, false , false , countersList);
            getCounterInHtmlWhere(tempHtml, tempTagDigit, "fax", CounterType.DigitalizarFax, false, false, countersList);
            getCounterInHtmlWhere(tempHtml, tempTagDigit, "rede", CounterType.DigitalizarRede, false, false, countersList);
            // The "usbdireta" and "local" rows are passed with the same DigitalizarRede type as
            // "rede".
            getCounterInHtmlWhere(tempHtml, tempTagDigit, "usbdireta", CounterType.DigitalizarRede, false, false, countersList);
            getCounterInHtmlWhere(tempHtml, tempTagDigit, "local", CounterType.DigitalizarRede, false, false, countersList);

            #endregion

            return countersList;
        }
    }
}
