/*
 * Builds counters from the product-usage XML, fetched once in the constructor, plus one SNMP
 * total, and refreshes supply levels after base.LoadSuppliesList has loaded the supplies. Each
 * printer subunit adds a native impression counter, an A4-equivalent counter and a duplex counter.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;
using System;
using System.Globalization;
using System.Xml;
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    internal class HPOfficejetPro276dw : HPStatistics
    {
        private XmlDocument xmlDoc;

        public HPOfficejetPro276dw(PrinterDevice printerDevice)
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
            foreach (XmlNode item in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit", xmlNamespaceManager))
            {
                counter = new Counter((CounterType)1000);
                // Here the total is read from TotalImpressions rather than summed, so it need not
                // equal Mono plus Color.
                counter.Total = Convert.ToInt32(item.SelectSingleNode("dd:TotalImpressions", xmlNamespaceManager2).InnerText);
                counter.Mono = Convert.ToInt32(item.SelectSingleNode("dd:MonochromeImpressions", xmlNamespaceManager2).InnerText);
                counter.Color = Convert.ToInt32(item.SelectSingleNode("dd:ColorImpressions", xmlNamespaceManager2).InnerText);
                if (counter.Total > 0)
                {
                    Statistic.AddCounter(_printerDevice, counter);
                }
                counter = new Counter((CounterType)1001);
                // A4-equivalent values are parsed as decimals with the invariant culture, so
                // "1234.5" reads the same under any locale, and the cast truncates it to 1234.
                counter.Total = (int)Convert.ToDouble(item.SelectSingleNode("dd:A4EquivalentImpressions/dd:TotalImpressions", xmlNamespaceManager2).InnerText, CultureInfo.InvariantCulture);
                counter.Mono = (int)Convert.ToDouble(item.SelectSingleNode("dd:A4EquivalentImpressions/dd:MonochromeImpressions", xmlNamespaceManager2).InnerText, CultureInfo.InvariantCulture);
                counter.Color = (int)Convert.ToDouble(item.SelectSingleNode("dd:A4EquivalentImpressions/dd:ColorImpressions", xmlNamespaceManager2).InnerText, CultureInfo.InvariantCulture);
                if (counter.Total > 0)
                {
                    Statistic.AddCounter(_printerDevice, counter);
                }
                counter = new Counter((CounterType)12);
                counter.Total = Convert.ToInt32(item.SelectSingleNode("dd:DuplexSheets", xmlNamespaceManager2).InnerText);
                Statistic.AddCounter(_printerDevice, counter);
            }
        }

        public override void LoadSuppliesList()
        {
            // The base call must fill SuppliesList first; each position i is then re-read as table
            // row i + 1.
            base.LoadSuppliesList();
            string str = ".1.3.6.1.2.1.43.11.1.1.9.1.";
            string str2 = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                // For each supply, StatusRemain is cleared, capacity and level are read again and
                // the status is recalculated. Only then is MaxCapacity set to -2, so the
                // calculation sees the capacity read from the device.
                _printerDevice.SuppliesList[i].StatusRemain = 0;
                _printerDevice.SuppliesList[i].MaxCapacity = SnmpHelper.GetResponseInt32(str2 + Convert.ToString(i + 1), _printerDevice);
                _printerDevice.SuppliesList[i].Level = SnmpHelper.GetResponseInt32(str + Convert.ToString(i + 1), _printerDevice);
                _printerDevice.SuppliesList[i].CalcStatusSupply();
                _printerDevice.SuppliesList[i].MaxCapacity = -2;
            }
        }
    }
}
