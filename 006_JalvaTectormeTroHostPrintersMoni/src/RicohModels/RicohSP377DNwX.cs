/*
 * Reports fixed features for one duplex-only printer and adds web-scraped values to the base
 * supplies and counters. Three maintenance parts are each cut from the main page, between their
 * label and the next section's label, and the number after "others" is read with
 * FormatParserCounter. Each part's block adds its supply from either the try or the catch, the
 * catch using a level of 0. Counters read the duplex total from the counter page, then the general
 * and copy counters by SNMP.
 */
using HtmlAgilityPack;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Linq;
using System.Text;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    public class RicohSP377DNwX : RicohStatistics
    {
        private string _urlCounters;
        private string _urlSupplies;

        public RicohSP377DNwX(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
            // The main page supplies the maintenance parts and the counter page supplies the
            // duplex total; both use the Lang=en-us query, and the labels searched below are
            // English.
            this._urlSupplies = "http://" + printerDevice.IpAddressResolved + "/main.asp?Lang=en-us";
            this._urlCounters = "http://" + printerDevice.IpAddressResolved + "/counter.asp?Lang=en-us";
        }

        public override void GetIsDuplex()
        {
            this._printerDevice.IsDuplex = true;
        }

        public override void GetIsFax()
        {
            this._printerDevice.IsFax = false;
        }

        public override void GetIsColor()
        {
            this._printerDevice.IsColor = false;
        }

        public override void GetIsCopier()
        {
            this._printerDevice.IsCopier = false;
        }

        public override void GetIsScan()
        {
            this._printerDevice.IsScan = false;
        }

        public override string GetFirmwareVersion()
        {
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.1.1.2.0", this._printerDevice).ToString();
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            HttpInspector http = new HttpInspector(this._urlSupplies);
            string html = http.RequestHTML();
            /* supply da forma tradicional
                /* Leitura alternativa não utilizando a OID
                /* 1.3.6.1.2.1.43.11.1.1.9.1.4 (Ricoh sp3600 proprietária)
                /* Ao invés de utilizar a OID pega o valor no console web
                */
            try
            {
                // The section spans from "fusing unit" to "wastertoner" in the lowercased page. If
                // either label is missing, or they appear in the other order, Substring throws and
                // the catch adds the part with a level of 0. The value is the text from "others"
                // to the next "border", reduced to its digits.
                int indexStart = html.ToLower().IndexOf("fusing unit");
                int end = html.ToLower().IndexOf("wastertoner");
                string value = html.ToLower().Substring(indexStart, end - indexStart);
                if (value.ToLower().IndexOf("fusing unit") > -1)
                {
                    int indexMin = value.ToLower().IndexOf("others");
                    int indexMax = value.ToLower().IndexOf("border", indexMin);
                    string valueFinal = value.Substring(indexMin, indexMax - indexMin);
                    // FormatParserCounter throws on a slice with no digits, which also sends this
                    // block to the zero-level fallback.
                    int valueInt = FormatParserCounter(valueFinal);
                    Supply supply = new Supply(SupplyType.FuserUnit);
                    supply.StatusRemain = valueInt;
                    supply.Level = supply.StatusRemain;
                    supply.Description = "Fusing Unit";
                    supply.MaxCapacity = -2;
                    Statistic.AddSupply(this._printerDevice, supply);
                }
            }
            catch
            {
                Supply supply = new Supply(SupplyType.FuserUnit);
                supply.StatusRemain = 0;
                supply.Level = supply.StatusRemain;
                supply.Description = "Fusing Unit";
                supply.MaxCapacity = -2;
                Statistic.AddSupply(this._printerDevice, supply);
            }

            try
            {
                // Same scheme as the fusing unit, ending at the next part's label. If the labels
                // come in another order, the length is negative, Substring throws, and the part
                // gets a level of 0.
                int indexStart = html.ToLower().IndexOf("transfer roller");
                int end = html.ToLower().IndexOf("paper feed roller");
                string value = html.ToLower().Substring(indexStart, end - indexStart);
                if (value.ToLower().IndexOf("transfer roller") > -1)
                {
                    int indexMin = value.ToLower().IndexOf("others");
                    int indexMax = value.ToLower().IndexOf("border", indexMin);
                    string valueFinal = value.Substring(indexMin, indexMax - indexMin);
                    int valueInt = FormatParserCounter(valueFinal);

                    Supply supply = new Supply(SupplyType.TransferUnit);
                    supply.StatusRemain = valueInt;
                    supply.Level = supply.StatusRemain;
                    supply.Description = "Transfer Roller";
                    supply.MaxCapacity = -2;
                    Statistic.AddSupply(this._printerDevice, supply);
                }
            }
            catch
            {
                Supply supply = new Supply(SupplyType.TransferUnit);
                supply.StatusRemain = 0;
                supply.Level = supply.StatusRemain;
                supply.Description = "Transfer Roller";
                supply.MaxCapacity = -2;
                Statistic.AddSupply(this._printerDevice, supply);
            }

            try
            {
                // The feed roller section ends at "paper tray" and follows the same
                // try-or-fallback pattern as the two parts above.
                int indexStart = html.ToLower().IndexOf("paper feed roller");
                int end = html.ToLower().IndexOf("paper tray");
                string value = html.ToLower().Substring(indexStart, end - indexStart);
                if (value.ToLower().IndexOf("paper feed roller") > -1)
                {
                    int indexMin = value.ToLower().IndexOf("others");
                    int indexMax = value.ToLower().IndexOf("border", indexMin);
                    string valueFinal = value.Substring(indexMin, indexMax - indexMin);
                    int valueInt = FormatParserCounter(valueFinal);

                    Supply supply = new Supply(SupplyType.FeedUnit);
                    supply.StatusRemain = valueInt;
                    supply.Level = supply.StatusRemain;
                    supply.Description = "Paper Feed Roller";
                    supply.MaxCapacity = -2;
                    Statistic.AddSupply(this._printerDevice, supply);
                }
            }
            catch
            {
                Supply supply = new Supply(SupplyType.FeedUnit);
                supply.StatusRemain = 0;
                supply.Level = supply.StatusRemain;
                supply.Description = "Paper Feed Roller";
                supply.MaxCapacity = -2;
                Statistic.AddSupply(this._printerDevice, supply);
            }

            
            // Black developing units get StatusRemain from row 1 of the Ricoh level OID while
            // Level keeps the base value, so the two fields can differ for that supply.
            foreach (Supply supply in this._printerDevice.SuppliesList)
            {
                if (supply.Type == SupplyType.DevelopingUnit &&
                    supply.ColorantValue.ToLower().Equals("black"))
                {
                    supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.24.1.1.5.1", this._printerDevice);
                }

            }
           
        }

        /// <summary>
        /// The duplex part has no try. A missing "Duplex Total Page" or "divisionArea", a missing
        /// '%', or a cell with no digits throws out of the method before the SNMP counters are
        /// added.
        /// </summary>
        public override void LoadCountersList()
        {
            HttpInspector http = new HttpInspector(this._urlCounters);
            string html = http.RequestHTML();

            /* Pegar página pelo código h1 funciona somente em algumas
             * <h1 class="aTitle"><img style="margin-left: 10px;" src="images2/counter-icon.png" alt="del. icon"/> Duplex Total Page</h1
             * <table style="width: 100%;">
                  <tbody>
                    <tr>
                      <td class="bodyText">duplextotal:</td>
                      <td class="bodyText2">6,792</td>
                    </tr>
                  </tbody>
                </table>
            */
            /*<td width="200" class="bodyText">Dúplex</td>
                    <td width="3"><font size="1">:</font></td>
                    <td width="1"><font size="1">&nbsp;</font></td>
                    <td width="244" class="bodyText">Duplex Total Page:&nbsp;Contagem Total da Impressão (FTP + Direto + Receber fax)Confidencial + Cópia Legal</td>
                    <td width="1"><font size="1">&nbsp;</font></td>
                    <td width="7"><font size="1">:</font></td>
                    <td width="1481" class="bodyText2">%&nbsp;7,121</td>
             */
            int indexStart = html.IndexOf("Duplex Total Page");
            int end = html.IndexOf("divisionArea");
            string value = html.ToLower().Substring(indexStart, end - indexStart);
            if (value.ToLower().IndexOf("duplex total page") > -1)
            {

                // As in the sample, the count follows a '%' in the last cell; for "%&nbsp;7,121"
                // the digits give "7121" once the comma is dropped.
                int indexMin = value.ToLower().IndexOf("%");
                int indexMax = value.ToLower().IndexOf("</td", indexMin);
                string valueFinal = value.Substring(indexMin, indexMax - indexMin);
                int valueInt = FormatParserCounter(valueFinal);

                Counter counter = new Counter(CounterType.DuplexImpressions);
                counter.Total = valueInt;
                counter.Mono = counter.Total;
                Statistic.AddCounter(this._printerDevice, counter);
            }

            // The general counter sets only Total, while the copy counter from Ricoh suffix 1 sets
            // Mono equal to Total.
            Counter counterIm = new Counter(CounterType.SinglePagePrintedColoredAndMono);
            counterIm.Total = SnmpHelper.GetResponseInt32(this.OIDGeneral, this._printerDevice);
            Statistic.AddCounter(this._printerDevice, counterIm);

            Counter counterCopy = new Counter(CounterType.CopyOtherSizes);
            counterCopy.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.1", this._printerDevice);
            counterCopy.Mono = counterCopy.Total;
            Statistic.AddCounter(this._printerDevice, counterCopy);
        }

        public int FormatParserCounter(string valor)
        {
            string str = valor;
            StringBuilder sb = new StringBuilder();

            foreach (char c in str)
            {
                if (char.IsDigit(c) || c.Equals('.'))
                {
                    sb.Append(c);
                }
            }
            return (int)Convert.ToDouble(sb.ToString(), System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
