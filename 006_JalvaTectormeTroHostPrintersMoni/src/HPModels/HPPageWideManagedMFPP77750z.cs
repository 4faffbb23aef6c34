/*
 * Gathers statistics for another printer model. The constructor loads the product usage document
 * once, and the capability methods report copier, fax, color, duplex and scan support as fixed
 * true values without querying the device. The firmware version comes from a single SNMP value.
 * LoadSuppliesList keeps the base supplies but marks every capacity as undefined. LoadCountersList
 * lets the base class fill the counters, removes copy and duplex-paper counters and clears Mono
 * and Color on simplex ones. It then adds print, A4-equivalent and duplex counters parsed from the
 * usage document.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPPageWideManagedMFPP77750z : HPStatistics
    {
        /// <summary>
        /// Fetched once in the constructor and read by LoadCountersList, so counters reflect the
        /// document as of construction.
        /// </summary>
        private XmlDocument xmlDoc = null;

        public HPPageWideManagedMFPP77750z(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
            HPXmlHelper xmlHelper = new HPXmlHelper(this._printerDevice, null);
            this.xmlDoc = xmlHelper.GetProductUsageDyn();
        }

        public override string GetFirmwareVersion()
        {
            // Returns the SNMP value's text as is, with no parsing or trimming.
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.6.0", this._printerDevice).ToString();
        }

        /// <summary>
        /// Hard-coded true rather than probed; the same holds for the four methods below.
        /// </summary>
        public override void GetIsCopier()
        {
            this._printerDevice.IsCopier = true;
        }

        public override void GetIsFax()
        {
            this._printerDevice.IsFax = true;
        }

        public override void GetIsColor()
        {
            this._printerDevice.IsColor = true;
        }

        public override void GetIsDuplex()
        {
            this._printerDevice.IsDuplex = true;
        }

        public override void GetIsScan()
        {
            this._printerDevice.IsScan = true;
        }

        public override void LoadSuppliesList()
        {
            // The base class builds the list first; afterwards only MaxCapacity changes, for every
            // supply.
            base.LoadSuppliesList();

            foreach (Supply supply in this._printerDevice.SuppliesList)
            {
                supply.MaxCapacity = (int)Utils.Counter.Undefined;
            }
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();

            // A copy is iterated so that removals from the device's list do not break the
            // enumeration.
            List<Counter> countersList = new List<Counter>(this._printerDevice.CountersList);

            // Remover Contadores Fora do Novo Padrão
            foreach (Counter item in countersList)
            {
                if (item.Type == CounterType.TotalPrintedSimplex)
                {
                    item.Mono = 0;
                    item.Color = 0;
                }
                // The removed duplex-paper counter is replaced by the one built from the usage
                // document below, but only if that parsing gets that far.
                if (item.Type == CounterType.TotalCopyImpressions)
                {
                    this._printerDevice.CountersList.Remove(item);
                }
                if (item.Type == CounterType.TotalPrintedDuplexPaper)
                {
                    this._printerDevice.CountersList.Remove(item);
                }
            }

            // Any missing node or bad number throws and is swallowed, ending the parsing; counters
            // added before that point remain.
            try
            {
                XmlNamespaceManager nsmgrTotalImpressions = new XmlNamespaceManager(this.xmlDoc.NameTable);
                nsmgrTotalImpressions.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");
                XmlNamespaceManager nsmgrTotalImpressionsAux = new XmlNamespaceManager(this.xmlDoc.NameTable);
                nsmgrTotalImpressionsAux.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

                foreach (XmlNode productUsageDynNode in this.xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit", nsmgrTotalImpressions))
                {
                    Counter counterTotalImpressions = new Counter(CounterType.TotalPrinted);
                    counterTotalImpressions.Mono = Convert.ToInt32(productUsageDynNode.SelectSingleNode("dd:MonochromeImpressions", nsmgrTotalImpressionsAux).InnerText);
                    counterTotalImpressions.Color = Convert.ToInt32(productUsageDynNode.SelectSingleNode("dd:ColorImpressions", nsmgrTotalImpressionsAux).InnerText);
                    // Total is the sum, e.g. 800 mono and 200 color give 1000.
                    counterTotalImpressions.Total = counterTotalImpressions.Mono + counterTotalImpressions.Color;

                    Statistic.AddCounter(this._printerDevice, counterTotalImpressions);

                    Counter counterA4Equivalent = new Counter(CounterType.TotalImpressoes);
                    // Fractional A4-equivalent values are parsed with the invariant culture and
                    // truncated by the cast, e.g. "1234.75" becomes 1234.
                    counterA4Equivalent.Total = (int)Convert.ToDouble(productUsageDynNode.SelectSingleNode("dd:A4EquivalentImpressions/dd:TotalImpressions", nsmgrTotalImpressionsAux).InnerText, CultureInfo.InvariantCulture);
                    counterA4Equivalent.Mono = (int)Convert.ToDouble(productUsageDynNode.SelectSingleNode("dd:A4EquivalentImpressions/dd:MonochromeImpressions", nsmgrTotalImpressionsAux).InnerText, CultureInfo.InvariantCulture);
                    counterA4Equivalent.Color = (int)Convert.ToDouble(productUsageDynNode.SelectSingleNode("dd:A4EquivalentImpressions/dd:ColorImpressions", nsmgrTotalImpressionsAux).InnerText, CultureInfo.InvariantCulture);
                    Statistic.AddCounter(this._printerDevice, counterA4Equivalent);

                    Counter counterTotalDuplex = new Counter(CounterType.TotalPrintedDuplexPaper);
                    counterTotalDuplex.Total = Convert.ToInt32(productUsageDynNode.SelectSingleNode("dd:DuplexSheets", nsmgrTotalImpressionsAux).InnerText);
                    Statistic.AddCounter(this._printerDevice, counterTotalDuplex);
                }
            }
            catch (Exception) { }

            foreach (Counter counter in countersList)
            {
                if (counter.Type == CounterType.TotalPrintedDuplexPaper)
                {
                    counter.Mono = 0;
                    counter.Color = 0;
                }
            }
        }
    }
}
