using System.Globalization;
using System.Xml;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// Counter rule for HP devices that publish the product usage page (LEDM
    /// ProductUsageDyn.xml): the lifetime pages of the printer subunit, split in mono and colour.
    /// The later rules add more counters from the same page.
    /// </summary>
    public class HPAccentCountersRule : HPStatistics
    {
        protected XmlDocument UsageDocument;
        protected XmlNamespaceManager Namespaces;

        public HPAccentCountersRule(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            if (!LoadUsage())
                return;

            AddFromUsage(CounterType.TotalLifeTimePages, "pudyn:PrinterSubunit", "dd:TotalImpressions", "dd:MonochromeImpressions", "dd:ColorImpressions");
        }

        /// <summary>
        /// Reads the usage page once; false when the device does not publish it.
        /// </summary>
        protected bool LoadUsage()
        {
            if (UsageDocument == null)
            {
                UsageDocument = new HPXmlHelper(_printerDevice).GetProductUsageDyn();
                if (UsageDocument == null)
                    return false;
                Namespaces = new XmlNamespaceManager(UsageDocument.NameTable);
                Namespaces.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");
                Namespaces.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");
            }
            return true;
        }

        /// <summary>
        /// Adds a counter from one subunit of the usage page. Mono and colour are optional; a
        /// missing value reads as 0 and a counter with no total is not added.
        /// </summary>
        protected void AddFromUsage(CounterType type, string subunit, string total, string mono = null, string color = null)
        {
            XmlNode node = UsageDocument.SelectSingleNode("/pudyn:ProductUsageDyn/" + subunit, Namespaces);
            if (node == null)
                return;

            Counter counter = new Counter(type);
            counter.Total = GetValue(node, total);
            if (mono != null)
                counter.Mono = GetValue(node, mono);
            if (color != null)
                counter.Color = GetValue(node, color);
            AddCounter(_printerDevice, counter);
        }

        private int GetValue(XmlNode node, string path)
        {
            XmlNode value = node.SelectSingleNode(path, Namespaces);
            double result;
            if (value != null && double.TryParse(value.InnerText, NumberStyles.Any, CultureInfo.InvariantCulture, out result))
                return (int)result;
            return 0;
        }
    }
}
