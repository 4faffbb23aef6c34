/*
 * Reads an HP product-usage XML document for a device and turns it into counters. The constructor
 * fetches the ProductUsageDyn document once through HPXmlHelper. LoadCountersList always adds a
 * PagesPrinted counter read over SNMP; then, if the document was obtained, it adds Default,
 * A4Units and Duplex counters for each PrinterSubunit node, keeping only those with a positive
 * Total.
 */
using JalvaTec.tormeTro.Host.Business;
using System;
using System.Globalization;
using System.Xml;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPDefaultXMLModel : HPStatistics
    {
        /// <summary>
        /// Holds whatever GetProductUsageDyn returned; when that is null, LoadCountersList stops
        /// after the SNMP counter.
        /// </summary>
        private XmlDocument xmlDoc;        

        public HPDefaultXMLModel(Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
            HPModels.HPWebParser.HPXmlHelper xmlHelper = new HPModels.HPWebParser.HPXmlHelper(this._printerDevice, null);
            xmlDoc = xmlHelper.GetProductUsageDyn();
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }

        public override void LoadCountersList()
        {

            Host.Business.Counters.Counter counter = null;

            counter = new Host.Business.Counters.Counter(Host.Business.Counters.CounterType.PagesPrinted);
            counter.Total = SnmpHelper.GetResponseInt32(this.OIDGeneral, this._printerDevice);
            // This counter is added before the null check, so it is recorded even when there is no
            // XML document.
            Statistic.AddCounter(this._printerDevice, counter);
            if (xmlDoc == null)
                return;

            // Two managers are needed: nm resolves the pudyn prefix for the subunit path, and nm2
            // resolves the dd prefix for the value elements.
            XmlNamespaceManager nm = new XmlNamespaceManager(xmlDoc.NameTable);
            nm.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");

            XmlNamespaceManager nm2 = new XmlNamespaceManager(xmlDoc.NameTable);
            nm2.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            foreach (XmlNode x in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit", nm))
            {
                try
                {
                    // Values are parsed as invariant-culture doubles and truncated, so "1234.7"
                    // becomes 1234. A missing element makes SelectSingleNode return null and the
                    // InnerText access throw; the empty catch keeps whatever fields were set
                    // before the failure.
                    counter = new Host.Business.Counters.Counter(Host.Business.Counters.CounterType.Default);
                    counter.Total = (int)Convert.ToDouble(x.SelectSingleNode("dd:TotalImpressions", nm2).InnerText, CultureInfo.InvariantCulture);
                    counter.Mono = (int)Convert.ToDouble(x.SelectSingleNode("dd:MonochromeImpressions", nm2).InnerText, CultureInfo.InvariantCulture);
                    counter.Color = (int)Convert.ToDouble(x.SelectSingleNode("dd:ColorImpressions", nm2).InnerText, CultureInfo.InvariantCulture);

                }
                catch
                {

                } if (counter.Total > 0)
                    Statistic.AddCounter(this._printerDevice, counter);


                try
                {
                    counter = new Host.Business.Counters.Counter(Host.Business.Counters.CounterType.A4Units);
                    counter.Total = (int)Convert.ToDouble(x.SelectSingleNode("dd:A4EquivalentImpressions/dd:TotalImpressions", nm2).InnerText, CultureInfo.InvariantCulture);
                    counter.Mono = (int)Convert.ToDouble(x.SelectSingleNode("dd:A4EquivalentImpressions/dd:MonochromeImpressions", nm2).InnerText, CultureInfo.InvariantCulture);
                    counter.Color = (int)Convert.ToDouble(x.SelectSingleNode("dd:A4EquivalentImpressions/dd:ColorImpressions", nm2).InnerText, CultureInfo.InvariantCulture);
                }
                catch
                {
                }

                // The A4 counter is added only if its Total ended up positive after the try.
                if (counter.Total > 0)
                    Statistic.AddCounter(this._printerDevice, counter);

                try
                {
                    // Duplex is parsed with Convert.ToInt32 under the current culture, so decimal
                    // text such as "12.0" throws and is swallowed by the catch.
                    counter = new Host.Business.Counters.Counter(Host.Business.Counters.CounterType.Duplex);
                    counter.Total = Convert.ToInt32(x.SelectSingleNode("dd:DuplexSheets", nm2).InnerText);
                }
                catch
                {
                }

                if (counter.Total > 0)
                    Statistic.AddCounter(this._printerDevice, counter);
            }
        }
    }
}
