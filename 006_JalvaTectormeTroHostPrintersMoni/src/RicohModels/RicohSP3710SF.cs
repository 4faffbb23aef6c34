/*
 * Reports fixed features for one multifunction printer and adds Ricoh-specific values to the base
 * counters and supplies. Counters take the base list and replace the copy counter from a Ricoh
 * SNMP OID. They then scrape the web counter page for a scan row and a duplex row, each in its own
 * try with an empty catch, so a parse failure just leaves that counter out. Supplies take the base
 * list and replace developing-unit levels from a Ricoh SNMP OID.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    public class RicohSP3710SF : RicohStatistics
    {
        /// <summary>
        /// Counter page URL, built once in the constructor from the resolved IP with the Lang=br
        /// query.
        /// </summary>
        private string _urlCounters;

        public RicohSP3710SF(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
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
        /// There is no try here, so a failing SNMP read throws to the caller.
        /// </summary>
        public override string GetFirmwareVersion()
        {
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.1.1.2.0", this._printerDevice).ToString();
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (Supply supply in this._printerDevice.SuppliesList)
            {
                // Every developing unit gets the value of row 1 of the Ricoh level OID, so if
                // there are several such units they all share that value.
                if (supply.Type.Equals(SupplyType.DevelopingUnit))
                {
                    supply.Level = supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.24.1.1.5.1", this._printerDevice);
                }
            }
        }

        public override void LoadCountersList()
        {
            /* Get Counters */
            base.LoadCountersList();

            // Only a CopyOtherSizes counter already created by the base load is updated, with
            // Total and Mono both taken from suffix 2. If the base list has none, no copy counter
            // is added here.
            foreach (Counter counterIm in this._printerDevice.CountersList)
            {
                if (counterIm.Type.Equals(CounterType.CopyOtherSizes))
                {
                    counterIm.Total = counterIm.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.2", this._printerDevice);
                }
            }
            // The page is requested outside the try blocks, so a request that throws ends the
            // method after the base counters and the copy update.
            HttpInspector http = new HttpInspector(this._urlCounters);
            string html = http.RequestHTML();

            /* página com totalizadores de paginas de scan */
            int start = 0;
            int end = 0;
            string result;
            try
            {
                string pattern = "scanner";
                Counter counter = new Counter(CounterType.IndividualPaperType);
                // This takes the first "scanner" in the lowercase page, while the duplex search
                // takes the last match. If neither spelling is found, start is -1, the IndexOf
                // below throws, and the empty catch drops the scan counter. The three cells after
                // the label give Total, Color and Mono in that order.
                start = html.ToLower().IndexOf("scanner");
                if (start == -1)
                {
                    pattern = "escáner";
                    start = html.ToLower().IndexOf("escáner");
                }
                end = html.ToLower().IndexOf("</td>", html.ToLower().IndexOf(">", start));
                result = html.Substring(start, end - start);
                JalvaTec.tormeTro.Host.PrintersMonitor.Business.HtmlHelpers.HtmlParser parser = new JalvaTec.tormeTro.Host.PrintersMonitor.Business.HtmlHelpers.HtmlParser(result, true);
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

            }
            catch
            {
            }

            /* página com totalizadores de páginas impressas (frente-verso) */
            try
            {
                /*<tr>
                    <td width="200"><font size="1">Dúplex</font></td>
                    <td width="3">:</td>
                    <td width="1">&nbsp;</td>
                    <td width="244"><font size="1">Duplex Total Page:&nbsp;Contagem Total da Impressão (FTP + Direto + Receber fax)Confidencial + Cópia Legal   Contagem</font></td>
                    <td width="1">&nbsp;</td>
                    <td width="7">:</td>
                    <td width="1481"><font size="1">:&nbsp;151</font></td>
                </tr>*/
                start = html.ToLower().LastIndexOf("duplex");
                if (start == -1)
                {
                    start = html.ToLower().LastIndexOf("dúplex");
                }
                // The sample row above shows the shape this expects: the number in the last cell,
                // after ":&nbsp;".
                end = html.ToLower().IndexOf("</tr>", start);
                end = html.ToLower().LastIndexOf("</td>", end);
                result = html.Substring(start, end - start);
                JalvaTec.tormeTro.Host.PrintersMonitor.Business.HtmlHelpers.HtmlParser parser = new JalvaTec.tormeTro.Host.PrintersMonitor.Business.HtmlHelpers.HtmlParser(result, true);

                Counter counter = new Counter(CounterType.DuplexImpressions);
                // The check is done on a lowercase copy but Replace runs on the text as is; the
                // removed prefixes also assume spaces and "&nbsp;" are already gone from the
                // parser output.
                if (parser.Content.ToLower().Contains("duplextotalpage"))
                {
                    counter.Total = Convert.ToInt32(parser.Content.Replace("duplextotalpage:", ""));
                }
                else if (parser.Content.ToLower().Contains("dúplex"))
                {
                    counter.Total = Convert.ToInt32(parser.Content.Replace("dúplex:", ""));
                }
                else
                {
                    counter.Total = Convert.ToInt32(parser.Content.Replace("duplextotal:", ""));
                }
                Statistic.AddCounter(this._printerDevice, counter);

            }
            catch
            {
            }
        }
    }
}
