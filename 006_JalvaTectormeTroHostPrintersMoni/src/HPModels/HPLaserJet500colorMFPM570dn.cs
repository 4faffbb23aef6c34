/*
 * Marks the device as color, duplex and copier-capable, and builds its page counters from two
 * sources. The general counter comes from one SNMP read. The rest come from the product usage XML
 * document, which the constructor fetches once and LoadCountersList reads afterwards. For every
 * printer subunit node it adds a total-and-color counter, an A4-equivalent counter and a duplex
 * counter. The first two are skipped when their total is zero or less.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    using JalvaTec.tormeTro.Host.Business;
    using JalvaTec.tormeTro.Host.Business.Counters;
    using JalvaTec.tormeTro.Host.Business.Supplies;
    using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;
    using System;
    using System.Globalization;
    using System.Xml;

    internal class HPLaserJet500colorMFPM570dn : HPStatistics
    {
        /// <summary>
        /// Filled once in the constructor and never refreshed, so every LoadCountersList call on
        /// this instance reads the same snapshot.
        /// </summary>
        private XmlDocument xmlDoc;

        public HPLaserJet500colorMFPM570dn(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
         
            var xmlHelper = new HPXmlHelper(_printerDevice, null);
            xmlDoc = xmlHelper.GetProductUsageDyn(); 
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void LoadCountersList()
        {
            // Both namespace managers share the document's name table. nspm resolves the pudyn
            // prefix in the subunit path, and nspm2 resolves the dd prefix in the child queries.
            var nspm = new XmlNamespaceManager(xmlDoc.NameTable);
            nspm.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");

            var nspm2 = new XmlNamespaceManager(xmlDoc.NameTable);
            nspm2.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");
            
            Counter newCounter = null;

            newCounter = new Counter(CounterType.General);
            newCounter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, newCounter);

            foreach (XmlNode node in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit", nspm))
            {
                newCounter = new Counter(CounterType.TotalAndColor);
                // Counts are parsed as doubles in the invariant culture and then truncated to int,
                // so 1234.0 or 1234.9 both become 1234. A missing TotalImpressions or
                // MonochromeImpressions node throws out of the method.
                newCounter.Total = (int)Convert.ToDouble(node.SelectSingleNode("dd:TotalImpressions", nspm2).InnerText, CultureInfo.InvariantCulture);
                newCounter.Mono = (int)Convert.ToDouble(node.SelectSingleNode("dd:MonochromeImpressions", nspm2).InnerText, CultureInfo.InvariantCulture);
                // Without a ColorImpressions node, SelectSingleNode returns null and the InnerText
                // access throws. The empty catch absorbs this and leaves Color as the Counter
                // constructor set it.
                try
                {
                    newCounter.Color = (int)Convert.ToDouble(node.SelectSingleNode("dd:ColorImpressions", nspm2).InnerText, CultureInfo.InvariantCulture);
                }
                catch
                { 
                }
                
                if (newCounter.Total > 0)
                {
                    Statistic.AddCounter(_printerDevice, newCounter);
                }

                newCounter = new Counter(CounterType.A4Equivalente);
                newCounter.Total = (int)Convert.ToDouble(node.SelectSingleNode("dd:A4EquivalentImpressions/dd:TotalImpressions", nspm2).InnerText, CultureInfo.InvariantCulture);
                newCounter.Mono = (int)Convert.ToDouble(node.SelectSingleNode("dd:A4EquivalentImpressions/dd:MonochromeImpressions", nspm2).InnerText, CultureInfo.InvariantCulture);
                try
                {
                    newCounter.Color = (int)Convert.ToDouble(node.SelectSingleNode("dd:A4EquivalentImpressions/dd:ColorImpressions", nspm2).InnerText, CultureInfo.InvariantCulture);
                }
                catch
                { 
                }

                if (newCounter.Total > 0)
                {
                    Statistic.AddCounter(_printerDevice, newCounter);
                }

                newCounter = new Counter(CounterType.Duplex);
                // Unlike the other counts, this uses Convert.ToInt32 with the current culture, so
                // only plain integer text parses. The duplex counter is added even when it is
                // zero.
                newCounter.Total = Convert.ToInt32(node.SelectSingleNode("dd:DuplexSheets", nspm2).InnerText);
                Statistic.AddCounter(_printerDevice, newCounter);
            }
        }
    }
}
