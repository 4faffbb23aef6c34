/*
 * Builds page counters for one printer from one SNMP total and the product-usage XML fetched once
 * at construction; supplies are left to the inherited HPStatistics behaviour. For each printer
 * subunit it adds a combined impression counter and a duplex counter.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;
using System;
using System.Xml;
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    internal class HPOfficejetPro6830 : HPStatistics
    {
        private XmlDocument xmlDoc;

        public HPOfficejetPro6830(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
            HPXmlHelper hPXmlHelper = new HPXmlHelper(_printerDevice, null);
            xmlDoc = hPXmlHelper.GetProductUsageDyn();
        }

        public override void LoadCountersList()
        {
            XmlNamespaceManager xmlNamespaceManager = new XmlNamespaceManager(xmlDoc.NameTable);
            xmlNamespaceManager.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");
            XmlNamespaceManager xmlNamespaceManager2 = new XmlNamespaceManager(xmlDoc.NameTable);
            xmlNamespaceManager2.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");
            Counter counter = new Counter((CounterType)20);
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            if (counter.Total > 0)
            {
                Statistic.AddCounter(_printerDevice, counter);
            }
            // If a subunit lacks any of these elements, InnerText is read on null and throws,
            // which stops the method with the counters added so far.
            foreach (XmlNode item in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit", xmlNamespaceManager))
            {
                counter = new Counter((CounterType)1000);
                counter.Mono = Convert.ToInt32(item.SelectSingleNode("dd:MonochromeImpressions", xmlNamespaceManager2).InnerText);
                counter.Color = Convert.ToInt32(item.SelectSingleNode("dd:ColorImpressions", xmlNamespaceManager2).InnerText);
                // Total is the sum of the mono and color values, e.g. 500 and 250 give 750. This
                // counter is added only when that sum is positive, while the duplex counter below
                // is added even at zero.
                counter.Total = counter.Mono + counter.Color;
                if (counter.Total > 0)
                {
                    Statistic.AddCounter(_printerDevice, counter);
                }
                counter = new Counter((CounterType)12);
                counter.Total = Convert.ToInt32(item.SelectSingleNode("dd:DuplexSheets", xmlNamespaceManager2).InnerText);
                Statistic.AddCounter(_printerDevice, counter);
            }
        }
    }
}
