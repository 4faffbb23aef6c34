/*
 * Collects counters and supplies for one printer model from its web pages. Counter loading first
 * probes a JSON counters path and, if that answers, hands the work to SamsungSCX5835FN. Otherwise
 * it downloads an HTML billing page, cuts out the block from "total impressions" to past "platen",
 * and reads each value by fixed text offsets or through GetInHtml. The overall page total comes
 * from SNMP. Supplies reuse the base loader and only retype unknown items.
 */
using HtmlAgilityPack;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Collections.Generic;
using System.Net;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SamsungModels
{
    class SamsungSCX6x55X : SamsungStatistics
    {
        string _urlCounters;
        public SamsungSCX6x55X(PrinterDevice pd)
        {
            _printerDevice = pd;
            _urlCounters = "http://" + pd.IpAddressResolved + "/Information/billing_counters.htm";
        }

        /// <summary>
        /// Downloads the whole resource and discards it. Any exception, whether a refused
        /// connection or an HTTP error status, yields false.
        /// </summary>
        private bool TestLink(string linkPath)
        {
            using (WebClient c = new WebClient())
            {
                try
                {
                    c.DownloadData("http://" + _printerDevice.IpAddressResolved + linkPath);
                    return true;
                }
                catch { return false; }
            }
        }
        public override void LoadCountersList()
        {
            string testHasCounters = "/sws/app/information/counters/counters.json";

            if (TestLink(testHasCounters))
            {
                // The JSON path found on the device is passed on, and no HTML parsing runs.
                SamsungSCX5835FN samsungSCX5835FNinstance = new SamsungSCX5835FN(_printerDevice, testHasCounters);
                samsungSCX5835FNinstance.LoadCountersList();
                return;
            }


            string htmlCounters = string.Empty;
            // Counters start from a new empty list, so if the block below cannot be located the
            // method returns with no counters.
            _printerDevice.CountersList = new List<Counter>();

            try
            {
                HttpInspector httpInspector = new HttpInspector(_urlCounters);
                htmlCounters = httpInspector.RequestHTML();
            }
            catch (Exception ex)
            {
                // A download failure is rethrown with the original message and stack trace folded
                // into the new message text.
                throw new Exception("Falha ao buscar contadores: " + ex.Message + ex.StackTrace);
            }

            int iniIndexPlaten, endIndexPlaten = 0;
            string htmlRaw = string.Empty;
            Counter counter = new Counter();
            try
            {
                // The block runs from "total impressions" to 150 characters past the first
                // "platen" after it. If "total impressions" is absent, IndexOf gets a start index
                // of -1 and throws, and the catch returns.
                iniIndexPlaten = htmlCounters.ToLower().IndexOf("total impressions");
                endIndexPlaten = htmlCounters.ToLower().IndexOf("platen", iniIndexPlaten) + 150;
                htmlRaw = htmlCounters.Substring(iniIndexPlaten, endIndexPlaten - iniIndexPlaten);
            }
            catch { return; }

            // Impressões totais
            counter = new Counter(CounterType.TotalOfPagePrinted);
            // Total and Mono both take the SNMP value here, but the loop at the end sets Mono of
            // every TotalOfPagePrinted counter back to 0.
            counter.Total = counter.Mono = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            // Contador Black Copied Impressions
            try
            {
                counter = new Counter(CounterType.SimplexCopyBw);
                // Each HTML value starts at the label position plus the length of a literal copy
                // of the page markup and a fixed extra offset, and ends at the next "</td>". If
                // the label is missing or the text is not a number, the exception is swallowed and
                // only this counter is skipped.
                iniIndexPlaten = htmlRaw.ToLower().IndexOf("black copied impressions") + "Black Copied Impressions\t\t\t\t\t\t&nbsp;:</td>\t\t\t\t\t\t<td class=\"valueFont\">".Length + 4;
                endIndexPlaten = htmlRaw.ToLower().IndexOf("</td>", iniIndexPlaten);
                counter.Total = counter.Mono = Convert.ToInt32(htmlRaw.Substring(iniIndexPlaten, endIndexPlaten - iniIndexPlaten));
                Statistic.AddCounter(_printerDevice, counter);
            }
            catch { }
            // Contador Black Printed Impressions
            try
            {
                counter = new Counter(CounterType.SimplexPrintReportBw);
                iniIndexPlaten = htmlRaw.ToLower().IndexOf("black printed impressions") + "Black Printed Impressions\t\t\t\t\t\t&nbsp;:</td>\t\t\t\t\t\t<td class=\"valueFont\">".Length + 4;
                endIndexPlaten = htmlRaw.ToLower().IndexOf("</td>", iniIndexPlaten);
                counter.Total = counter.Mono = Convert.ToInt32(htmlRaw.Substring(iniIndexPlaten, endIndexPlaten - iniIndexPlaten));
                Statistic.AddCounter(_printerDevice, counter);
            }
            catch { }
            // Fax Impressões Recebidas
            try
            {
                counter = new Counter(CounterType.RecivedFaxBw);
                // Fax counters fill only Total and trim the slice before converting, unlike the
                // copy and print counters.
                iniIndexPlaten = htmlRaw.ToLower().IndexOf("fax images received") + "&nbsp;: </td>\");\t\t\t\t\t\t\tdocument.writeln( \"<td class=valueFont>".Length + 21;
                endIndexPlaten = htmlRaw.ToLower().IndexOf("</td>", iniIndexPlaten);
                counter.Total = Convert.ToInt32(htmlRaw.Substring(iniIndexPlaten, endIndexPlaten - iniIndexPlaten).Trim());
                Statistic.AddCounter(_printerDevice, counter);
            }
            catch { }
            // Fax Imagens Enviadas Analógico
            try
            {
                counter = new Counter(CounterType.TotalSentFaxBw);
                iniIndexPlaten = htmlRaw.ToLower().IndexOf("analog fax images sent") + "Analog Fax Images Sent&nbsp;: </td>\");\t\t\t\t\t\t  \tdocument.writeln( \"<td class=valueFont> ".Length;
                endIndexPlaten = htmlRaw.ToLower().IndexOf("</td>", iniIndexPlaten);
                counter.Total = Convert.ToInt32(htmlRaw.Substring(iniIndexPlaten, endIndexPlaten - iniIndexPlaten).Trim());
                Statistic.AddCounter(_printerDevice, counter);
            }
            catch { }

            // SCAN TOTAL
            try
            {
                counter = new Counter(CounterType.TotalSimplexScanBw);
                // GetInHtml returns 0 instead of throwing, so a missing ADF or platen entry adds
                // nothing and the counter is still added. For example, 1200 ADF pages and no
                // platen entry give 1200.
                counter.Total = GetInHtml(htmlRaw, "adf scan page count");
                counter.Total += GetInHtml(htmlRaw, "platen scan page count");
                Statistic.AddCounter(_printerDevice, counter);
            }
            catch { }

            // DUPLEX
            try
            {
                counter = new Counter(CounterType.TotalDuplexSheetBw);
                iniIndexPlaten = htmlRaw.ToLower().IndexOf("2 sided sheets") + "2 sided sheets\t\t\t\t\t\t&nbsp;:</td>\t\t\t\t\t\t<td class=\"valueFont\">".Length + 4;
                endIndexPlaten = htmlRaw.ToLower().IndexOf("</td>", iniIndexPlaten);
                counter.Total = counter.Mono = Convert.ToInt32(htmlRaw.Substring(iniIndexPlaten, endIndexPlaten - iniIndexPlaten).Trim());
                Statistic.AddCounter(_printerDevice, counter);
            }
            catch { }

            // Zerando o valor monocromático do total impresso.
            foreach (Counter counterItem in _printerDevice.CountersList)
                if (counterItem.Type == CounterType.TotalOfPagePrinted)
                    counterItem.Mono = 0;
        }
        /// <summary>
        /// Finds the number after a label in a normalized copy of the HTML. Both texts are
        /// lowercased, single quotes become double quotes, and &amp;nbsp;, tabs, line breaks and
        /// spaces are removed. The value is the text after the first cell marker following the
        /// label, cut at the first "page". For example, "ADF Scan Page Count : &lt;/td&gt;&lt;td
        /// class='valueFont'&gt; 340 pages" leaves "340pages" after the marker and parses to 340. A
        /// missing label or a value that will not parse gives 0.
        /// </summary>
        int GetInHtml(string html, string name)
        {
            string lineStart = "<tdclass=\"valuefont\">";
            try
            {
                // trocando por tudo minúsculo, removendo caracteres inválidos.
                html = html.ToLower().Replace("'", "\"").Replace("&nbsp;", string.Empty).Replace("\t", string.Empty).Replace("\r", string.Empty).Replace("\n", string.Empty).Replace(" ", string.Empty);
                name = name.ToLower().Replace("'", "\"").Replace("\t", string.Empty).Replace(" ", string.Empty);
                // Escolhendo a sessão de HTML correta. A partir daqui para frente só trabalhamos dentro dela.
                html = html.Substring(html.IndexOf(name));
                // Removendo a tag incial da tabela
                int startValuePosition = html.IndexOf(lineStart) + lineStart.Length;
                html = html.Substring(startValuePosition);
                // Removendo tudo que vem depois do valor pesquisado.
                html = html.Remove(html.IndexOf("page"));
                // Convertendo o resultado para INT.
                int result = 0;
                // Verificando se a conversão foi correta.
                if (Int32.TryParse(html, out result))
                    return result;
                else
                    return 0;
            }
            catch
            {
                return 0;
            }
        }
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (Supply item in _printerDevice.SuppliesList)
            {
                // Only items the base loader left as Unknow change; they become black toner
                // cartridges.
                if (item.Type == SupplyType.Unknow)
                {
                    item.ColorantValue = "Black";
                    item.Type = SupplyType.TonerCartridge;
                }
            }
        }
    }
}
