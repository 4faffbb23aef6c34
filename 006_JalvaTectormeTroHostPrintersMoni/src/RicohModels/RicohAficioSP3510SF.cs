/*
 * Loads statistics for one Ricoh model by mixing fixed capability flags, SNMP reads and parsing of
 * the device's counter web page. The constructor stores the device and builds the page URL from
 * its resolved IP address, so that address must be resolved before construction. LoadSuppliesList
 * sets toner levels from SNMP after the base pass. LoadCountersList runs the base counters first
 * and then appends a Scan counter and a CopyDuplex counter cut out of the page's HTML text.
 */
using System;
using JalvaTec.Core.Net.Protocols.SNMP;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.HtmlHelpers;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    public class RicohAficioSP3510SF : RicohStatistics
    {

        /// <summary>
        /// Counter page URL, fixed in the constructor. A later change to the device's address is
        /// not picked up.
        /// </summary>
        private string _urlCounters;

        #region Constructors

        public RicohAficioSP3510SF(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
            _urlCounters = "http://" + _printerDevice.IpAddressResolved + "/counter.asp?Lang=br";
        }

        #endregion

        public override void GetIsColor()
        {
            _printerDevice.IsColor = false;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        public override string GetFirmwareVersion()
        {
            // Any failure of the SNMP read or of ToString is turned into an empty string instead
            // of an exception.
            try
            {
                return SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.1.1.2.0", _printerDevice).ToString();
            }
            catch
            {
                return "";
            }
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (Supply s in _printerDevice.SuppliesList)
            {
                //8.x.x ricoh
                /*black*/
                if (s.Type == SupplyType.Toner)
                {
                    s.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.24.1.1.5.1", _printerDevice);
                }
            }
 
        }

        public override void LoadCountersList()
        {
            // Base counters are added first; the steps below only append the Scan and CopyDuplex
            // counters.
            base.LoadCountersList();
            //Get counters by html
            HttpInspector httpInspector = new HttpInspector(_urlCounters);
            
            // Positions are found in lower-cased copies of the page, so the markers match in any
            // letter case, while the substrings are cut from the original text.
            string htmlTemp = httpInspector.RequestHTML();
            int index = htmlTemp.ToLower().IndexOf("scanner");
            // Three cells are cut in sequence. Each search for the next closing td starts 13
            // characters past the previous boundary, and each substring runs from one boundary to
            // the next. If "scanner" is absent, index is -1 and Substring throws, so no HTML
            // counter is added.
            int index2 = htmlTemp.ToLower().IndexOf("</td>", index + 13);
            HtmlParser htmlpOne = new HtmlParser(htmlTemp.Substring(index, index2 - index), true);
            int index3 = htmlTemp.ToLower().IndexOf("</td>", index2 + 13);
            HtmlParser htmlpTwo = new HtmlParser(htmlTemp.Substring(index2, index3 - index2), true);
            int index4 = htmlTemp.ToLower().IndexOf("</td>", index3 + 13);
            HtmlParser htmlpThree = new HtmlParser(htmlTemp.Substring(index3, index4 - index3), true);
            Counter c = new Counter(CounterType.Scan);
            // Total is the first cell's parsed content with the word "scanner" removed. This
            // conversion sits outside the try, so a non-numeric result throws out of the method.
            c.Total = Convert.ToInt32(htmlpOne.Content.Replace("scanner",""));
            // If either of the next two conversions fails, Mono and Color both fall back to 0
            // together, even when Mono was already set.
            try
            {
                // The third cell feeds Mono and the second cell feeds Color.
                c.Mono = Convert.ToInt32(htmlpThree.Content); //Preto => black
                c.Color = Convert.ToInt32(htmlpTwo.Content); //Branco => white
            }
            catch
            {
                c.Mono = 0;
                c.Color = 0;
            }
            Statistic.AddCounter(_printerDevice, c);


            // The duplex value is found from the last occurrence of "duplex". It ends at the last
            // closing td before the first closing tr after that point, searching backwards.
            index = htmlTemp.ToLower().LastIndexOf("duplex");
            index2 = htmlTemp.ToLower().LastIndexOf("</td>", htmlTemp.ToLower().IndexOf("</tr>", index));
            htmlpOne = new HtmlParser(htmlTemp.Substring(index, index2 - index), true);
            c = new Counter(CounterType.CopyDuplex);
            try
            {
                // The text "duplextotalpage:" is stripped before conversion. Any parse failure
                // records 0 instead of aborting, and the counter is still added.
                c.Total = Convert.ToInt32(htmlpOne.Content.Replace("duplextotalpage:", ""));
            }
            catch
            {
                c.Total = 0;
            }
            Statistic.AddCounter(_printerDevice, c);
        }
    }
}
