/*
 * Reports a fixed set of device features and gathers counters and supplies for one printer,
 * writing results onto the shared PrinterDevice through Statistic. Counters start with the base
 * class list. The web counter page is then scraped for a scan row, whose three consecutive cells
 * become total, color and mono, and for a duplex row; each row sits in its own try, so one failing
 * does not stop the other. Supplies are found by SNMP description index, then given colorant, type
 * and unit from the standard Printer MIB tables, and finally given levels in ReadLevel.
 */
using HtmlAgilityPack;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Tracer;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    public class RicohSP3410SF : RicohStatistics
    {
        /// <summary>
        /// Counter page address, built once in the constructor from the resolved IP with the
        /// Lang=br query.
        /// </summary>
        private string _urlCounters;
        /// <summary>
        /// Receives progress messages and the messages of exceptions caught while parsing counters.
        /// </summary>
        private TraceHelper _trace;

        public RicohSP3410SF(PrinterDevice printerDevice, TraceHelper trace)
        {
            this._printerDevice = printerDevice;
            this._trace = trace;
            this._urlCounters = "http://" + this._printerDevice.IpAddressResolved + "/counter.asp?Lang=br";
        }

        public override void GetIsColor()
        {
            this._printerDevice.IsColor = false;
        }

        public override void GetIsCopier()
        {
            this._printerDevice.IsCopier = true;
        }

        public override void GetIsDuplex()
        {
            this._printerDevice.IsDuplex = true;
        }

        public override void GetIsFax()
        {
            this._printerDevice.IsFax = true;
        }

        public override void GetIsScan()
        {
            this._printerDevice.IsScan = true;
        }

        /// <summary>
        /// Any exception from the SNMP read, or from calling ToString on its result, yields an
        /// empty string instead of reaching the caller.
        /// </summary>
        public override string GetFirmwareVersion()
        {
            string firmware = "1.3.6.1.4.1.367.3.2.1.1.1.2.0";
            try
            {
                return SnmpHelper.GetResponse(firmware, this._printerDevice).ToString();
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Base counters are loaded first, so the HTML-derived counters are added after them. The
        /// page request sits outside both try blocks, so if it throws, the method ends with only
        /// the base counters added.
        /// </summary>
        public override void LoadCountersList()
        {
            this._trace.Write("Start loadCountersList");
            base.LoadCountersList();
            HttpInspector http = new HttpInspector(this._urlCounters);
            string html = http.RequestHTML();
            JalvaTec.tormeTro.Host.PrintersMonitor.Business.HtmlHelpers.HtmlParser parser;

            // procura pela palavra digitalizar até encontrar o primeiro numero
            int start = 0;
            int end = 0;
            string result;
            try
            {
                this._trace.Write("start get scan");
                // Each fallback label is tried only while start is still 0 or below, so a match at
                // position 0 also counts as not found. The pattern is the lowercase label that is
                // later stripped from the parsed cell text.
                start = html.LastIndexOf("Digitalizar");
                string pattern = "digitalizar";
                if (start <= 0)
                {
                    start = html.LastIndexOf("Scan");
                    pattern = "scan";

                }
                if (start <= 0)
                {
                    start = html.LastIndexOf("Scanner");
                    pattern = "scanner";

                }
                if (start <= 0)
                {
                    start = html.LastIndexOf("Escáner");
                    pattern = "escáner";

                }
                // No label matched, so start is -1. The IndexOf call below then throws
                // ArgumentOutOfRangeException, the catch traces it, and no scan counter is added.
                if (start <= 0)
                {
                    this._trace.Write("Scan não encontrado");
                }

                // The slice runs from the label to the first "</td>" after the next '>', covering
                // the label cell. Positions from the lowercase copy are used on the original
                // string, which relies on lowercasing keeping the length.
                end = html.ToLower().IndexOf("</td>", html.ToLower().IndexOf(">", start));
                result = html.Substring(start, end - start);
                parser = new JalvaTec.tormeTro.Host.PrintersMonitor.Business.HtmlHelpers.HtmlParser(result, true);
                this._trace.Write("Parser Total " + parser.Content);
                Counter counter = new Counter(CounterType.IndividualPaperType);
                // Removing the label must leave only an integer; any other leftover text makes
                // Convert.ToInt32 throw, and the whole scan counter is dropped because AddCounter
                // comes last.
                counter.Total = Convert.ToInt32(parser.Content.Replace(pattern, ""));

                // encontra o segundo numero
                start = html.ToLower().IndexOf("<td", end);
                end = html.ToLower().IndexOf("</td>", start);
                result = html.Substring(start, end - start);
                parser.Content = result;
                parser.ClearAll();
                counter.Color = Convert.ToInt32(parser.Content);

                // encontra o terceiro numero
                start = html.ToLower().IndexOf("<td", end);
                end = html.ToLower().IndexOf("</td>", start);
                result = html.Substring(start, end - start);
                parser.Content = result;
                parser.ClearAll();
                counter.Mono = Convert.ToInt32(parser.Content);
                Statistic.AddCounter(this._printerDevice, counter);
                this._trace.Write("end get scan");

            }
            catch (Exception e)
            {
                this._trace.Write("Erro parser scan html " + e.Message);
            }

            try
            {
                this._trace.Write("start get duplex");
                // The search is case-insensitive because it runs on the lowercase copy, and it
                // takes the last occurrence. The accented spelling is tried only when the plain
                // one is absent.
                start = html.ToLower().LastIndexOf("duplex");
                if (start == -1)
                {
                    start = html.ToLower().LastIndexOf("dúplex");
                }
                // The row text runs up to the last "</td>" before "</tr>", whatever whitespace
                // the page puts between them.
                end = html.ToLower().IndexOf("</tr>", start);
                end = html.ToLower().LastIndexOf("</td>", end);
                result = html.Substring(start, end - start);
                parser = new JalvaTec.tormeTro.Host.PrintersMonitor.Business.HtmlHelpers.HtmlParser(result, true);
                // Only the text after the first ':' is converted. For content "duplex:151" the
                // colon is at 6 and Remove(0, 7) leaves "151". With no colon, IndexOf returns -1,
                // Remove(0, 0) keeps the whole text, and the conversion works only if that text is
                // a plain integer.
                int indexPoints = parser.Content.IndexOf(':');
                Counter counter = new Counter(CounterType.DuplexImpressions);
                counter.Total = Convert.ToInt32(parser.Content.Remove(0, (indexPoints + 1)));
                Statistic.AddCounter(this._printerDevice, counter);
                this._trace.Write("end get duplex");
            }
            catch (Exception ex)
            {
                this._trace.Write("Erro parser duplex html " + ex.Message);
            }

            this._trace.Write("End load counters list.");
        }

        public override void LoadSuppliesList()
        {
            // Supply rows are found by appending 1, 2, 3… to the base description OID. The loop
            // ends at the first SNMP exception or empty description, so a gap in the device's
            // numbering ends the search there.
            string supplyDescSNMP = this.oIDDescriptionInitial;
            int supplyCounter = 1;
            while (true)
            {
                Supply supply = new Supply();
                try
                {
                    // A string response is used directly, and an OctetString goes through
                    // hexToString. Both then get the same substitutions, so every '?' and '‡'
                    // becomes 'ç' and every 'Æ' becomes 'ã'.
                    object obj = SnmpHelper.GetResponse(supplyDescSNMP + supplyCounter.ToString(), this._printerDevice);
                    if (obj is string)
                    {
                        supply.Description = obj.ToString();
                        // corrige erros de caracteres
                        supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");

                    }
                    else if (obj is OctetString)
                    {
                        if (obj is OctetString)
                        {
                            supply.Description = this.hexToString(obj);

                        }
                        // corrige erros de caracteres
                        supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                }
                catch
                {
                    break;
                }

                if (supply.Description.Length == 0)
                {
                    break;
                }
                Statistic.AddSupply(this._printerDevice, supply);
                supplyCounter++;
            }

            /* ColorantIndex */
            string _oidColorantIndex = ".1.3.6.1.2.1.43.11.1.1.3.1.";
            // The three loops below address the i-th list entry with OID suffix i + 1, so they
            // rely on SuppliesList order matching the rows found above. ClientControlID is set
            // only when the colorant index read succeeds; on failure the index becomes 0.
            for (int i = 0; i < this._printerDevice.SuppliesList.Count; i++)
            {
                Supply supply = this._printerDevice.SuppliesList[i];
                try
                {
                    supply.ColorantIndex = SnmpHelper.GetResponseInt32(_oidColorantIndex + Convert.ToString(i + 1), this._printerDevice);
                    supply.ClientControlID = supplyDescSNMP + Convert.ToString(i + 1);

                }
                catch
                {
                    supply.ColorantIndex = 0;
                }
            }

            /* ColorantValue */
            string _oidColorantValue = ".1.3.6.1.2.1.43.12.1.1.4.1.";
            for (int i = 0; i < this._printerDevice.SuppliesList.Count; i++)
            {
                Supply supply = this._printerDevice.SuppliesList[i];
                try
                {
                    // An index of 0 gives no colorant row to query, so the colour is taken from
                    // English, Spanish or Portuguese words in the description. For example, "Toner
                    // Preto" lowercases to contain "preto" and gets "black". The checks run in
                    // order, so black wins over later words.
                    if (supply.ColorantIndex == 0)
                    {
                        if (supply.Description.ToLower().IndexOf("black") > -1 ||
                            supply.Description.ToLower().Contains("negro") || supply.Description.ToLower().Contains("preto"))
                        {
                            supply.ColorantValue = "black";
                            continue;
                        }
                        else if (supply.Description.ToLower().IndexOf("cyan") > -1 || supply.Description.ToLower().Contains("ciano"))
                        {
                            supply.ColorantValue = "cyan";
                            continue;
                        }
                        else if (supply.Description.ToLower().IndexOf("magenta") > -1)
                        {
                            supply.ColorantValue = "magenta";
                            continue;
                        }
                        else if (supply.Description.ToLower().IndexOf("yellow") > -1 ||
                            supply.Description.ToLower().Contains("amarillo") || supply.Description.ToLower().Contains("amarelo"))
                        {
                            supply.ColorantValue = "yellow";
                            continue;
                        }
                        else
                        {
                            supply.ColorantValue = "NoApply";
                            continue;
                        }
                    }
                    // With a nonzero index, the value comes from that row of the colorant table. A
                    // failed read is swallowed and leaves ColorantValue as it was.
                    try
                    {
                        supply.ColorantValue = SnmpHelper.GetResponse(_oidColorantValue + supply.ColorantIndex.ToString(), this._printerDevice).ToString();
                    }
                    catch
                    {
                    }
                }
                catch
                {
                    supply.ColorantValue = "NoApply";
                }
            }

            /* SupplyType */
            string _oidSupplyType = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            /* SupplyUnit */
            string _oidSupplyUnit = ".1.3.6.1.2.1.43.11.1.1.7.1.";
            // The unit and type reads have no try, so a failing read throws out of
            // LoadSuppliesList before ReadLevel runs. The type is a raw integer cast to
            // SupplyType.
            for (int i = 0; i < this._printerDevice.SuppliesList.Count; i++)
            {
                Supply supply = this._printerDevice.SuppliesList[i];
                supply.MaxCapacity = -2;
                supply.Unit = SnmpHelper.GetResponseInt32(_oidSupplyUnit + Convert.ToString(i + 1), this._printerDevice);
                supply.Type = (SupplyType)SnmpHelper.GetResponseInt32(_oidSupplyType + Convert.ToString(i + 1), this._printerDevice);
            }
            // Levels are set last, after types and colorants, and the identifier from
            // GetRicohFamily decides which setter, if any, refines them.
            this.ReadLevel(this._printerDevice.SuppliesList, this.GetRicohFamily());

        }

        #region Métodos Auxiliares

        /// <summary>
        /// For each supply, reads the Ricoh toner description and level at row i + 1 into a
        /// RicohToner and copies the level into Level and StatusRemain. If the Ricoh level is not
        /// an integer, the standard Printer MIB level at the same row is tried. If that also fails,
        /// the supply keeps its earlier level and the RicohToner gets no Level. None of these reads
        /// is wrapped, so one failing row ends the method before any setter runs.
        /// </summary>
        private void ReadLevel(List<Supply> supplies, string model)
        {
            List<RicohToner> ricohToners = new List<RicohToner>();

            for (int i = 0; i < supplies.Count; i++)
            {
                RicohToner ricohToner = new RicohToner();
                ricohToner.ClientControlID = ".1.3.6.1.4.1.367.3.2.1.2.24.1.1.3." + (i + 1).ToString();
                ricohToner.Description = SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.2.24.1.1.3." + (i + 1).ToString(), this._printerDevice).ToString();
                int outValue;
                if (!int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.2.24.1.1.5." + (i + 1).ToString(), this._printerDevice).ToString(), out outValue))
                {
                    if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.9.1." + (i + 1).ToString(), this._printerDevice).ToString(), out outValue))
                    {
                        supplies[i].Level = outValue;
                        supplies[i].StatusRemain = outValue;
                    }
                }
                else
                {
                    ricohToner.Level = outValue;
                    supplies[i].Level = outValue;
                    supplies[i].StatusRemain = outValue;
                }
                // ricohToners is built in the same order and size as supplies, and both lists go
                // to the setter together.
                ricohToners.Add(ricohToner);
            }

            IRicohSupplySetter ricohSupplyLevel = null;

            // Only the listed identifiers choose a setter: one gives RicohSP4100N, built with the
            // device, one gives RicohSPC232SF, and the longer list gives RicohTonerLevelEvent. A
            // null or unlisted identifier leaves the levels as read above.
            if (model != null)
            {
                if (model == "1.3.6.1.4.1.367.1.2.1.1.6.294")
                {
                    ricohSupplyLevel = new RicohSP4100N(this._printerDevice);
                }
                else if (model == "1.3.6.1.4.1.367.1.2.1.1.4.134")
                {
                    ricohSupplyLevel = new RicohSPC232SF();
                }
                else if (model == "1.3.6.1.4.1.367.1.2.1.1.6.239" ||
                    model == "1.3.6.1.4.1.367.1.2.1.1.6.323" ||
                    model == "1.3.6.1.4.1.367.1.2.1.1.6.209" ||
                    model == "1.3.6.1.4.1.367.1.2.1.1.6.208" ||
                    model == "1.3.6.1.4.1.367.1.2.1.1.6.302" ||
                    model == "1.3.6.1.4.1.367.1.2.1.1.6.114" ||
                    model == "1.3.6.1.4.1.367.1.2.1.1.6.179" ||
                    model == "1.3.6.1.4.1.367.1.2.1.1.6.366" ||
                    model == "1.3.6.1.4.1.367.1.2.1.1.6.207" ||
                    model == "1.3.6.1.4.1.367.1.2.1.1.6.211" ||
                    model == "1.3.6.1.4.1.367.1.2.1.1.6.370" ||
                    model == "1.3.6.1.4.1.367.1.2.1.1.6.324" ||
                    model == "1.3.6.1.4.1.367.1.2.1.1.6.235" ||
                    model == "1.3.6.1.4.1.367.1.2.1.1.6.331" ||
                    model == "1.3.6.1.4.1.367.1.2.1.1.6.157")
                {
                    ricohSupplyLevel = new RicohTonerLevelEvent();
                }
            }
            if (ricohSupplyLevel != null)
            {
                try
                {
                    ricohSupplyLevel.SetSupply(this._printerDevice, supplies, ricohToners);
                }
                catch
                {
                    // em caso de erro na leitura o nível de toner é setado pela OID 1.3.6.1.2.1.43.11.1.1.9 
                }
            }
        }
        #endregion
    }
}
