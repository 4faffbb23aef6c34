/*
 * Gathers usage counters and supply part numbers for one printer. LoadCountersList fetches the
 * device's billing counters page over HTTP, passes it to an English or a Portuguese parser chosen
 * by whether an English label appears, and replaces the device's counter list with the result.
 * Each parser starts with an SNMP general counter, then slices each other number out of the HTML
 * after its label, one try block per counter, so a bad field only drops that counter.
 * LoadSuppliesList lets the base class build the supplies first and then fills part numbers over
 * SNMP. A trace helper logs each step.
 */
#region Imports
using JalvaTec.Core.Net.Protocols.SNMP;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.DeviceDetector;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Tracer;
using System;
using System.Collections.Generic;
using System.Net.Mime;
#endregion

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SamsungModels
{
    /// <summary>
    /// Keeps the counters page address and a trace helper for the device passed to the constructor.
    /// The device itself sits in the inherited _printerDevice field, which every method here reads,
    /// so the constructor must run before any Load call.
    /// </summary>
    public class SamsungSCX5835_5935x : SamsungStatistics
    {
        /// <summary>
        /// Built once in the constructor from the device's resolved IP address, so a later change
        /// of address on the device object is not picked up by this instance.
        /// </summary>
        private string _urlCounters;
        /// <summary>
        /// Trace output for this device, opened under the Monitoration category and the device's
        /// address name. The counter parsers write the raw page, each value read and each parse
        /// failure to it.
        /// </summary>
        private TraceHelper _trace;

        public SamsungSCX5835_5935x(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
            this._urlCounters = this._urlCounters = "http://" + this._printerDevice.IpAddressResolved + "/information/billing_counters.htm";
            _trace = new TraceHelper("Monitoration", printerDevice.AddressName);
        }

       

        /// <summary>
        /// The base call must come first because it fills SuppliesList; only toner cartridges and
        /// marking kits then get a part number, and every other supply keeps what the base set.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (Supply supply in this._printerDevice.SuppliesList)
            {
                if (supply.Type == SupplyType.TonerCartridge)
                {
                    // The OID is the same on every pass of the loop, so if the list holds several
                    // toner entries, each gets the same part number from a separate SNMP query.
                    supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.236.11.5.11.53.61.5.2.1.5.1.1", _printerDevice).ToString();
                }
                if (supply.Type == SupplyType.MARKINGKIT)
                {
                    supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.236.11.5.11.53.61.5.2.1.6.1.1", _printerDevice).ToString();
                }
            }
        }

        /// <summary>
        /// Assigns a new list rather than merging, so any counter that this read fails to produce
        /// disappears from the device until the next successful read.
        /// </summary>
        public override void LoadCountersList()
        {
            this._printerDevice.CountersList = this.GetCountersList();
        }

        /// <summary>
        /// A failed request is logged, not thrown, and leaves the text empty. Empty text goes to
        /// the Portuguese parser, where every HTML read throws and is logged, so at most the SNMP
        /// general counter comes back.
        /// </summary>
        private List<Counter> GetCountersList()
        {
           string html = string.Empty;
            try
            {
                HttpInspector http = new HttpInspector(_urlCounters);
                html = http.RequestHTML().Replace("\0","");
                _trace.Write("\n");
                _trace.Write("\nCarregando Web da impressora");
                _trace.Write(html);
                _trace.Write("Pagina Web carregada com sucesso!");
                _trace.Write("***************************************************************\n");
            }
            catch (Exception ex)
            {
                _trace.Write("Falha ao carregar html: " + ex.Message);
            }

            // The test runs on the raw, case-sensitive text: only a page containing this exact
            // English label goes to the English parser, and any other page, including an empty
            // one, is parsed as Portuguese.
            if (html.IndexOf("ADF Scan Page Count") > -1)
            {
                return GetCountersInENUS(html);
            }
            else
            {
                return GetCountersInPTBR(html);
            }
        }

        /// <summary>
        /// Every HTML counter follows one pattern: find the label in the lowercased text, find the
        /// first font tag after it, take the text up to the next closing cell tag and convert it. A
        /// counter is added only when its total is above zero, so zero and unreadable counters are
        /// equally absent, and the returned list can be empty.
        /// </summary>
        private List<Counter> GetCountersInENUS(string html)
        {
            List<Counter> ret = new List<Counter>();
            int startIndex = 0;
            int endIndex = 0;
            #region General Counter
            try
            {
                Counter g = new Counter(CounterType.General);
                
               
                int generalCounter = 0;
                // The SNMP answer must parse as an int and be positive to be kept; otherwise the
                // counter is not added, yet the trace line below still logs its Total. Any
                // exception in this block is swallowed with no trace entry.
                if (int.TryParse(SnmpHelper.GetResponse(OIDGeneral, _printerDevice).ToString(),out generalCounter) && generalCounter>0)
                {
                    g.Total = generalCounter;
                    ret.Add(g);
                }
                _trace.Write("Contador geral lido: " + g.Total.ToString());

            }
            catch { }
            
            #endregion
            startIndex = 0;
            endIndex = 0;
            _trace.Write("parser em ingles");
            #region PRINT
            try
            {
                Counter c1 = new Counter(CounterType.Print);
                // The +10 only moves the start into the label; it is the tag search on the next
                // line that fixes where the value begins.
                startIndex = html.ToLower().IndexOf("black printed impressions") +10;
                // font"> is six characters, so +6 lands on the first character of the value. For
                // text such as font">1234</td>, the slice taken below is 1234.
                startIndex = html.ToLower().IndexOf("font\">", startIndex) + 6;
                endIndex = html.ToLower().IndexOf("</td>",startIndex);
                // No Trim is applied here, so markup or any other non-digit text inside the cell
                // makes Convert.ToInt32 throw, and the print counter is skipped with a trace
                // entry.
                c1.Total = Convert.ToInt32(html.Substring(startIndex, endIndex - startIndex));
                // Print, copy and duplex all copy their total into Mono; the fax and scan counters
                // leave Mono unset.
                c1.Mono = c1.Total;
                if (c1.Total > 0)
                {
                    ret.Add(c1);
                }
                _trace.Write("Contador de impressão lido: " + c1.Total.ToString());
            }
            catch (Exception ex)
            {
                _trace.Write("Falha ao fazer parser do contador de impressão: " + ex.Message);
            }
            #endregion

            #region COPY
            try
            {
                 Counter c2 = new Counter(CounterType.Copy);
                 // Unlike print, the font tag search starts right at the label's first character;
                 // the first font tag after the label supplies the value.
                 startIndex = html.ToLower().IndexOf("black copied impressions");
                startIndex = html.ToLower().IndexOf("font\">", startIndex) + 6;
                 endIndex = html.ToLower().IndexOf("</td>", startIndex);
                 c2.Total = Convert.ToInt32(html.Substring(startIndex, endIndex - startIndex));
                c2.Mono = c2.Total;
                if (c2.Total > 0)
                {
                    ret.Add(c2);
                }
                _trace.Write("Contador de impressão lido: " + c2.Total.ToString());
            }
            catch (Exception ex)
            {
                _trace.Write("Falha ao fazer parser do contador de cópia: " + ex.Message);
            }
            #endregion
            #region FAX IN
            try
            {
                Counter c3 = new Counter(CounterType.FAXINPUT);
                startIndex = html.ToLower().IndexOf("fax images received");
                // font> is five characters, so +6 also steps over the one character that follows
                // the tag; Trim then removes any spaces around the number.
                startIndex = html.ToLower().IndexOf("font>", startIndex) + 6;
                endIndex = html.ToLower().IndexOf("</td>", startIndex);
                c3.Total = Convert.ToInt32(html.Substring(startIndex, endIndex - startIndex).Trim());
                if (c3.Total > 0)
                {
                    ret.Add(c3);
                }
                _trace.Write("Contador de fax recebidos lido:" +  c3.Total.ToString());
            }
            catch (Exception ex)
            {
                _trace.Write("Falha ao fazer parser do contador de fax recebido: " + ex.Message);
            }
            #endregion

             #region FAX OUT
            try
            {
                Counter c4 = new Counter(CounterType.FAXOUTPUT);
                // Only the analog sent figure is read for fax output. It uses the same
                // five-character tag and +6 step as fax input.
                startIndex = html.ToLower().IndexOf("analog fax images sent");
                startIndex = html.ToLower().IndexOf("font>", startIndex) + 6;
                endIndex = html.ToLower().IndexOf("</td>", startIndex);
                c4.Total = Convert.ToInt32(html.Substring(startIndex, endIndex - startIndex).Trim());
                if (c4.Total > 0)
                {
                    ret.Add(c4);
                }
                _trace.Write("Contador de fax enviados lido: " + c4.Total.ToString());
            }
            catch (Exception ex)
            {
                _trace.Write("Falha ao fazer parser do contador de fax enviado: " + ex.Message);
            }
            #endregion
              #region SCAN
            try
            {
                Counter c5 = new Counter(CounterType.SCAN);
                // Scan adds two page counts, ADF and platen, into one total; for example, 120 and
                // 30 give 150. Both reads share this try, so if either one fails, no scan counter
                // is added at all.
                startIndex = html.ToLower().IndexOf("adf scan page count");
                startIndex = html.ToLower().IndexOf("font'>", startIndex) + 6;
                // The value ends at the next space rather than at the closing cell tag, so the
                // number in the cell must be followed by a space for the slice to hold only
                // digits.
                endIndex = html.ToLower().IndexOf(" ", startIndex);
                c5.Total = Convert.ToInt32(html.Substring(startIndex, endIndex - startIndex).Trim());

                startIndex = html.ToLower().IndexOf("platen scan page count");
                startIndex = html.ToLower().IndexOf("font\">", startIndex) + 6;
                endIndex = html.ToLower().IndexOf(" ", startIndex);
                c5.Total += Convert.ToInt32(html.Substring(startIndex, endIndex - startIndex).Trim());
                if (c5.Total > 0)
                {
                    ret.Add(c5);
                }
                _trace.Write("Contador de scan lido: " + c5.Total.ToString());
            }
            catch (Exception ex)
            {
                _trace.Write("Falha ao fazer parser do contador de scan: " + ex.Message);
            }
            #endregion

            #region DUPLEX
            try
            {
                Counter c6 = new Counter(CounterType.Duplex);
                // Duplex counts two-sided sheets and, like print and copy, copies its total into
                // Mono.
                startIndex = html.ToLower().IndexOf("2 sided sheets");
                startIndex = html.ToLower().IndexOf("font\">", startIndex) + 6;
                endIndex = html.ToLower().IndexOf("</td>", startIndex);
                c6.Total = Convert.ToInt32(html.Substring(startIndex, endIndex - startIndex).Trim());
                c6.Mono = c6.Total;

                if (c6.Total > 0)
                {
                    ret.Add(c6);
                }
                _trace.Write("Contador duplex lido: " + c6.Total.ToString());
            }
            catch (Exception ex)
            {
                _trace.Write("Falha ao fazer parser do contador de duplex: " + ex.Message);
            }
            #endregion

            return ret;

        }

         /// <summary>
         /// Mirrors the English parser step for step, using fragments of the Portuguese labels.
         /// Offsets, Trim use, the above-zero rule and the failure logging are identical, so a
         /// change to one parser usually needs the same change in the other.
         /// </summary>
         private List<Counter> GetCountersInPTBR(string html)
        {
            List<Counter> ret = new List<Counter>();
            int startIndex = 0;
            int endIndex = 0;
            #region General Counter
            try
            {
                Counter g = new Counter(CounterType.General);


                int generalCounter = 0;
                if (int.TryParse(SnmpHelper.GetResponse(OIDGeneral, PrinterDevice).ToString(),out generalCounter) && generalCounter>0)
                {
                    g.Total = generalCounter;
                    ret.Add(g);
                }
                _trace.Write("Contador geral lido: " + g.Total.ToString());

            }
            catch { }
            
            #endregion
            startIndex = 0;
            endIndex = 0;
            _trace.Write("parser em portugues");
            #region PRINT
            try
            {
                Counter c1 = new Counter(CounterType.Print);
                // es a preto is ten characters, so +10 moves past its first occurrence and the
                // next line finds the second one; the print value comes from the font tag after
                // that second match. If the fragment appears only once, the second search returns
                // -1, the tag search then throws, and print is skipped with a trace entry.
                startIndex = html.ToLower().IndexOf("es a preto") + 10;
                startIndex = html.ToLower().IndexOf("es a preto", startIndex);
                startIndex = html.ToLower().IndexOf("font\">", startIndex) + 6;
                endIndex = html.ToLower().IndexOf("</td>",startIndex);
                c1.Total = Convert.ToInt32(html.Substring(startIndex, endIndex - startIndex));
                c1.Mono = c1.Total;
                if (c1.Total > 0)
                {
                    ret.Add(c1);
                }
                _trace.Write("Contador de impressão lido: " + c1.Total.ToString());
            }
            catch (Exception ex)
            {
                _trace.Write("Falha ao fazer parser do contador de impressão: " + ex.Message);
            }
            #endregion

            #region COPY
            try
            {
                 Counter c2 = new Counter(CounterType.Copy);
                 // Copy takes the first match of its fragment from the start of the page, not a
                 // later occurrence as print does.
                 startIndex = html.ToLower().IndexOf("pias a preto");
                startIndex = html.ToLower().IndexOf("font\">", startIndex) + 6;
                 endIndex = html.ToLower().IndexOf("</td>", startIndex);
                 c2.Total = Convert.ToInt32(html.Substring(startIndex, endIndex - startIndex));
                c2.Mono = c2.Total;
                if (c2.Total > 0)
                {
                    ret.Add(c2);
                }
                _trace.Write("Contador de impressão lido: " + c2.Total.ToString());
            }
            catch (Exception ex)
            {
                _trace.Write("Falha ao fazer parser do contador de cópia: " + ex.Message);
            }
            #endregion
            #region FAX IN
            try
            {
                Counter c3 = new Counter(CounterType.FAXINPUT);
                startIndex = html.ToLower().IndexOf("imagens de fax recebidas");
                startIndex = html.ToLower().IndexOf("font>", startIndex) + 6;
                endIndex = html.ToLower().IndexOf("</td>", startIndex);
                c3.Total = Convert.ToInt32(html.Substring(startIndex, endIndex - startIndex).Trim());
                if (c3.Total > 0)
                {
                    ret.Add(c3);
                }
                _trace.Write("Contador de fax recebidos lido:" +  c3.Total.ToString());
            }
            catch (Exception ex)
            {
                _trace.Write("Falha ao fazer parser do contador de fax recebido: " + ex.Message);
            }
            #endregion

             #region FAX OUT
            try
            {
                Counter c4 = new Counter(CounterType.FAXOUTPUT);
                startIndex = html.ToLower().IndexOf("imagens enviadas do fax anal");
                startIndex = html.ToLower().IndexOf("font>", startIndex) + 6;
                endIndex = html.ToLower().IndexOf("</td>", startIndex);
                c4.Total = Convert.ToInt32(html.Substring(startIndex, endIndex - startIndex).Trim());
                if (c4.Total > 0)
                {
                    ret.Add(c4);
                }
                _trace.Write("Contador de fax enviados lido: " + c4.Total.ToString());
            }
            catch (Exception ex)
            {
                _trace.Write("Falha ao fazer parser do contador de fax enviado: " + ex.Message);
            }
            #endregion
              #region SCAN
            try
            {
                Counter c5 = new Counter(CounterType.SCAN);
                // Same ADF-plus-glass sum as the English parser, and the same rule that each
                // number must be followed by a space; either read failing drops the whole scan
                // counter.
                startIndex = html.ToLower().IndexOf("ginas digitalizadas no alimentador autom");
                startIndex = html.ToLower().IndexOf("font'>", startIndex) + 6;
                endIndex = html.ToLower().IndexOf(" ", startIndex);
                c5.Total = Convert.ToInt32(html.Substring(startIndex, endIndex - startIndex).Trim());

                startIndex = html.ToLower().IndexOf("ginas digitalizadas no vidro");
                startIndex = html.ToLower().IndexOf("font\">", startIndex) + 6;
                endIndex = html.ToLower().IndexOf(" ", startIndex);
                c5.Total += Convert.ToInt32(html.Substring(startIndex, endIndex - startIndex).Trim());
                if (c5.Total > 0)
                {
                    ret.Add(c5);
                }
                _trace.Write("Contador de scan lido: " + c5.Total.ToString());
            }
            catch (Exception ex)
            {
                _trace.Write("Falha ao fazer parser do contador de scan: " + ex.Message);
            }
            #endregion

            #region DUPLEX
            try
            {
                Counter c6 = new Counter(CounterType.Duplex);
                // Duplex in Portuguese follows the English pattern exactly: tag, closing cell tag,
                // Trim, total copied into Mono.
                startIndex = html.ToLower().IndexOf("folhas de 2 lados");
                startIndex = html.ToLower().IndexOf("font\">", startIndex) + 6;
                endIndex = html.ToLower().IndexOf("</td>", startIndex);
                c6.Total = Convert.ToInt32(html.Substring(startIndex, endIndex - startIndex).Trim());
                c6.Mono = c6.Total;

                if (c6.Total > 0)
                {
                    ret.Add(c6);
                }
                _trace.Write("Contador duplex lido: " + c6.Total.ToString());
            }
            catch (Exception ex)
            {
                _trace.Write("Falha ao fazer parser do contador de duplex: " + ex.Message);
            }
            #endregion

            return ret;
        }

        private int GetInHtml(string html, string name)
        {
            string tag = "<tdclass=\"valuefont\">";
            try
            {
                html = html.ToLower().Replace("'", "\"").Replace("&nbsp;", string.Empty).
                    Replace("\t", string.Empty).Replace("\r", string.Empty).
                    Replace("\n", string.Empty).Replace(" ", string.Empty);
                name = name.ToLower().Replace("'", "\"").Replace("\t", string.Empty).Replace(" ", string.Empty);

                html = html.Substring(html.IndexOf(name));

                int nStartIndex = html.IndexOf(tag) + tag.Length;
                html = html.Substring(nStartIndex);

                html = html.Remove(html.IndexOf("page"));
                int count = 0;
                if (int.TryParse(html, out count))
                {
                    return count;
                }
                else
                {
                    return 0;
                }
            }
            catch
            {
                _trace.Write("Counter " + name + " cannot be read");
                return 0;
            }


        }

    }
}
