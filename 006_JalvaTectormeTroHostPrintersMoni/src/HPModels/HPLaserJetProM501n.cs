/*
 * Loads the base counters and zeroes the mono and colour splits of `General`. It then reads the
 * ProductUsageDyn XML, fetched once in the constructor. For each printer subunit found there, it
 * adds a `Mono_Goal` counter from raw impressions and a `Mono_A4Goal` counter from A4-equivalent
 * impressions, with colour forced to 0.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Xml;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    internal class HPLaserJetProM501n : HPStatistics
    {
        private XmlDocument xmlDoc;

        public HPLaserJetProM501n(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
            var hpXmlHelper = new HPXmlHelper(_printerDevice, null);
            xmlDoc = hpXmlHelper.GetProductUsageDyn();
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();

            // Iterates over a snapshot, so the live `CountersList` is not enumerated directly.
            foreach (var counter in _printerDevice.CountersList.ToList())
            {
                if (counter.Type == CounterType.General)
                {
                    counter.Mono = counter.Color = 0;
                }
            }

            var nsmgr1 = new XmlNamespaceManager(xmlDoc.NameTable);
            nsmgr1.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");

            var nsmgr2 = new XmlNamespaceManager(xmlDoc.NameTable);
            nsmgr2.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            // Each subunit node adds its own pair of counters. With several subunits, `AddCounter`
            // receives several counters of each type.
            foreach (XmlNode node in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit", nsmgr1))
            {
                var mono = new Counter(CounterType.Mono_Goal);
                mono.Total = Convert.ToInt32(node.SelectSingleNode("dd:TotalImpressions", nsmgr2).InnerText);
                mono.Mono = Convert.ToInt32(node.SelectSingleNode("dd:MonochromeImpressions", nsmgr2).InnerText);
                mono.Color = 0;
                Statistic.AddCounter(_printerDevice, mono);

                mono = new Counter(CounterType.Mono_A4Goal);
                // A4-equivalent values can be fractional. They are parsed with invariant culture
                // and then cast, which truncates toward zero, so "1234.7" becomes 1234.
                mono.Total = (int) Convert.ToDouble(node.SelectSingleNode("dd:A4EquivalentImpressions/dd:TotalImpressions", nsmgr2).InnerText, CultureInfo.InvariantCulture);
                mono.Mono = (int) Convert.ToDouble(node.SelectSingleNode("dd:A4EquivalentImpressions/dd:MonochromeImpressions", nsmgr2).InnerText, CultureInfo.InvariantCulture);
                mono.Color = 0;
                Statistic.AddCounter(_printerDevice, mono);
            }
        }
    }
}
