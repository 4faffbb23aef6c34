/*
 * Handles an HP colour LaserJet Pro model by combining the base statistics with two XML documents
 * fetched once in the constructor: ProductUsageDyn for counters and ConsumableConfigDyn for
 * remaining supply levels. LoadCountersList keeps the base counters, clears the mono and colour
 * split on the first MFP counter, and adds click, A4-equivalent and duplex counters for each
 * printer subunit. LoadSuppliesList keeps the base supplies and overwrites each one's remaining
 * level by matching its colour to a one-letter label code through GetStatusRemain.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;
using System;
using System.Globalization;
using System.Xml;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    class HPColorLaserJetProM252dw : HPStatistics
    {
        private XmlDocument xmlDoc;
        private XmlDocument xmlDocConsumableConfigDyn;

        public HPColorLaserJetProM252dw(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;

            var hpXmlHelper = new HPXmlHelper(this._printerDevice, null);
            this.xmlDoc = hpXmlHelper.GetProductUsageDyn();
            this.xmlDocConsumableConfigDyn = hpXmlHelper.GetConsumableConfigDyn();
        }

        public override void LoadCountersList()
        {
            XmlNamespaceManager ns = new XmlNamespaceManager(this.xmlDoc.NameTable);
            ns.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");

            XmlNamespaceManager ns2 = new XmlNamespaceManager(this.xmlDoc.NameTable);
            ns2.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            base.LoadCountersList();

            // Only the first MfpCounter is touched: its Mono and Color are zeroed so that it
            // carries just its Total.
            foreach (Counter contador in this._printerDevice.CountersList)
            {
                if (contador.Type == CounterType.MfpCounter)
                {
                    contador.Mono = contador.Color = 0;
                    break;
                }
            }
            
            foreach (XmlNode xnPrinterSubunit in this.xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit", ns))
            {
                Counter contador = new Counter(CounterType.MonoClick_ColorClick);

                contador.Mono = Convert.ToInt32(xnPrinterSubunit.SelectSingleNode("dd:MonochromeImpressions", ns2).InnerText);
                contador.Color = Convert.ToInt32(xnPrinterSubunit.SelectSingleNode("dd:ColorImpressions", ns2).InnerText);
                contador.Total = contador.Mono + contador.Color;

                // Each of the three counters in this loop is added even when its total is zero.
                Statistic.AddCounter(this._printerDevice, contador);

                contador = new Counter(CounterType.MonoA4EquavalentClick_ColorA4EquavalentClick);

                // A4 values are invariant-culture doubles truncated to int, so "250.6" becomes
                // 250.
                contador.Total = (int)Convert.ToDouble(xnPrinterSubunit.SelectSingleNode("dd:A4EquivalentImpressions/dd:TotalImpressions", ns2).InnerText, CultureInfo.InvariantCulture);
                contador.Mono = (int)Convert.ToDouble(xnPrinterSubunit.SelectSingleNode("dd:A4EquivalentImpressions/dd:MonochromeImpressions", ns2).InnerText, CultureInfo.InvariantCulture);
                contador.Color = (int)Convert.ToDouble(xnPrinterSubunit.SelectSingleNode("dd:A4EquivalentImpressions/dd:ColorImpressions", ns2).InnerText, CultureInfo.InvariantCulture);
                
                Statistic.AddCounter(this._printerDevice, contador);

                contador = new Counter(CounterType.DuplexCounter);

                contador.Total = Convert.ToInt32(xnPrinterSubunit.SelectSingleNode("dd:DuplexSheets", ns2).InnerText);

                Statistic.AddCounter(this._printerDevice, contador);
            }           
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply suppItem in this._printerDevice.SuppliesList)
            {
                // The colorant is tested with Contains rather than equality, and the four checks
                // are independent. A value naming two colours therefore takes the level of the
                // later one.
                if (suppItem.ColorantValue.ToLower().Contains("black"))
                    suppItem.StatusRemain = GetStatusRemain("k");
                if (suppItem.ColorantValue.ToLower().Contains("cyan"))
                    suppItem.StatusRemain = GetStatusRemain("c");
                if (suppItem.ColorantValue.ToLower().Contains("magenta"))
                    suppItem.StatusRemain = GetStatusRemain("m");
                if (suppItem.ColorantValue.ToLower().Contains("yellow"))
                    suppItem.StatusRemain = GetStatusRemain("y");
            }
        }

        /// <summary>
        /// Scans every ConsumableInfo entry and returns the percentage of the last one whose
        /// lowercased label code equals the given letter. For example, an entry with label "K" and
        /// 45 percent remaining gives 45 for "k". A missing label or percentage node, or
        /// non-integer percentage text, throws.
        /// </summary>
        private int GetStatusRemain(string colorantValue)
        {
            XmlNamespaceManager ns = new XmlNamespaceManager(xmlDocConsumableConfigDyn.NameTable);
            ns.AddNamespace("ccdyn", "http://www.hp.com/schemas/imaging/con/ledm/consumableconfigdyn/2007/11/19");

            XmlNamespaceManager ns2 = new XmlNamespaceManager(xmlDocConsumableConfigDyn.NameTable);
            ns2.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            // Callers get 0 when no entry matches, which cannot be told apart from an empty
            // supply.
            int statusRemain = 0;

            foreach (XmlNode xnConsumableInfo in xmlDocConsumableConfigDyn.SelectNodes("/ccdyn:ConsumableConfigDyn/ccdyn:ConsumableInfo", ns))
            {
                if (xnConsumableInfo.SelectSingleNode("dd:ConsumableLabelCode", ns2).InnerText.ToLower().Equals(colorantValue))
                {
                    statusRemain = Convert.ToInt32(xnConsumableInfo.SelectSingleNode("dd:ConsumablePercentageLevelRemaining", ns2).InnerText);
                }
            }

            return statusRemain;
        }

        public override void GetIsColor()
        {
            this._printerDevice.IsColor = true;
        }

    }
}
