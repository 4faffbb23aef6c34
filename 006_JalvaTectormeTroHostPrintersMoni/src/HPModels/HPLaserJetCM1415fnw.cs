/*
 * Combines SNMP with the product usage XML that the constructor fetches once. It adds a general
 * counter from SNMP, one total-and-color counter per printer subunit node in the XML, and an A5
 * counter from a separate SNMP value. Supplies come unchanged from the base class.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    using HtmlAgilityPack;
    using JalvaTec.tormeTro.Host.Business;
    using JalvaTec.tormeTro.Host.Business.Counters;
    using JalvaTec.tormeTro.Host.Business.Supplies;
    using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;
    using System.Xml;

    public class HPLaserJetCM1415fnw : HPStatistics
    {
        private XmlDocument xmlDoc;

        public HPLaserJetCM1415fnw(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;

            var xmlHelper = new HPXmlHelper(_printerDevice, null);
            xmlDoc = xmlHelper.GetProductUsageDyn(); 
        }

        public override void LoadCountersList()
        {
            var nspm = new XmlNamespaceManager(xmlDoc.NameTable);
            nspm.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");

            var nspm2 = new XmlNamespaceManager(xmlDoc.NameTable);
            nspm2.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            Counter newCounter = new Counter(CounterType.General);
            newCounter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, newCounter);

            foreach (XmlNode node in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit", nspm))
            {
                newCounter = new Counter(CounterType.TotalAndColor);
                // Each count must be plain integer text in the current culture, and all three
                // child nodes must exist. A missing node, or a decimal such as "12.0", throws out
                // of the method.
                newCounter.Total = System.Convert.ToInt32(node.SelectSingleNode("dd:TotalImpressions", nspm2).InnerText);
                newCounter.Mono = System.Convert.ToInt32(node.SelectSingleNode("dd:MonochromeImpressions", nspm2).InnerText);
                newCounter.Color = System.Convert.ToInt32(node.SelectSingleNode("dd:ColorImpressions", nspm2).InnerText);

                // Subunits reporting a total of zero or less are not added.
                if (newCounter.Total > 0)
                {
                    Statistic.AddCounter(_printerDevice, newCounter);
                }
            }

            // Added after the XML loop whatever the subunits reported and whatever its own value
            // is.
            newCounter = new Counter(CounterType.A5);
            newCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.2.2.1.74.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, newCounter);
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }
    }
}
