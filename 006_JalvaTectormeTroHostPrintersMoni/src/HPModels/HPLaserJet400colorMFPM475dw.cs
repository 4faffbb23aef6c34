/*
 * Builds counters for an MFP model from its product usage XML, which is fetched once in the
 * constructor and reused on every call. It adds an SNMP total counter, then mono/colour,
 * A4-equivalent and duplex counters for each printer subunit, and finally one combined scanning
 * counter. Supplies come from the base class with every serial number cleared afterwards.
 */
using System;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.Core.Net.Protocols.SNMP;
using System.Xml;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;
using System.Globalization;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    class HPLaserJet400colorMFPM475dw : HPStatistics
    {
        private XmlDocument xmlDoc;

        public HPLaserJet400colorMFPM475dw(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;

            HPXmlHelper xmlHelper = new HPXmlHelper(_printerDevice, null);
            // The XML is fetched once here, so counters reflect the device's state when the object
            // was built.
            this.xmlDoc = xmlHelper.GetProductUsageDyn();
        }


        public override void LoadSuppliesList()
        {
            // The base class fills the list. Every supply's serial number is then forced to an
            // empty string.
            base.LoadSuppliesList();

            foreach(Supply item in _printerDevice.SuppliesList)
            {
                item.SerialNumber = string.Empty;
            }
        }

        /// <summary>
        /// Any missing XML element makes SelectSingleNode return null, so InnerText throws. The
        /// method then stops, and counters after that point are not added.
        /// </summary>
        public override void LoadCountersList()
        {
            //Total
            XmlNamespaceManager nsmgrpudyn = new XmlNamespaceManager(this.xmlDoc.NameTable);
            nsmgrpudyn.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(this.xmlDoc.NameTable);
            nsmgr.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            Counter counter = new Counter(CounterType.PrintTotal);
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);



 

            
            Counter counter2;
            //Impressions by size
            foreach (XmlNode productNode in this.xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit", nsmgrpudyn))
            {
                counter = new Counter(CounterType.PrintMono);
                counter.Mono = Convert.ToInt32(productNode.SelectSingleNode("dd:MonochromeImpressions", nsmgr).InnerText);
                counter.Color = Convert.ToInt32(productNode.SelectSingleNode("dd:ColorImpressions", nsmgr).InnerText);
                // The total is derived from the two XML values. For example, 900 mono and 600
                // colour give 1500.
                counter.Total = counter.Mono + counter.Color;
                Statistic.AddCounter(_printerDevice, counter);

                counter2 = new Counter(CounterType.PrintEquivalentToA4);
                // A4 values are parsed with the invariant culture and then truncated, so "1500.7"
                // becomes 1500.
                counter2.Total = (int)Convert.ToDouble(
                    productNode.SelectSingleNode("dd:A4EquivalentImpressions/dd:TotalImpressions", nsmgr).InnerText, CultureInfo.InvariantCulture);
                counter2.Mono = (int)Convert.ToDouble(
                    productNode.SelectSingleNode("dd:A4EquivalentImpressions/dd:MonochromeImpressions", nsmgr).InnerText, CultureInfo.InvariantCulture);
                counter2.Color = (int)Convert.ToDouble(
                    productNode.SelectSingleNode("dd:A4EquivalentImpressions/dd:ColorImpressions", nsmgr).InnerText, CultureInfo.InvariantCulture);
                Statistic.AddCounter(_printerDevice, counter2);

                counter = new Counter(CounterType.PrintModeDuplex);
                // The duplex counter is read from the same subunit, so one is added per printer
                // subunit.
                counter.Total = Convert.ToInt32(productNode.SelectSingleNode("dd:DuplexSheets", nsmgr).InnerText);
                Statistic.AddCounter(_printerDevice, counter);
            }

            // A single Scanning counter collects scan-application and scanner-engine images. It is
            // added once after both loops, even when neither kind of subunit is present.
            Counter scans = new Counter(CounterType.Scanning);
            foreach (XmlNode scannerNode in this.xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:ScanApplicationSubunit", nsmgrpudyn))
            {
                // Assigning with = instead of += means only the last application subunit is kept
                // if there are several. Engine ADF and flatbed images are added on top of it.
                scans.Total = Convert.ToInt32(scannerNode.SelectSingleNode("dd:ImagesSentToEmail", nsmgr).InnerText);
                scans.Total += Convert.ToInt32(scannerNode.SelectSingleNode("dd:ImagesSentToFolder", nsmgr).InnerText);
                scans.Total += Convert.ToInt32(scannerNode.SelectSingleNode("dd:ScanToHostImages", nsmgr).InnerText);
            }
            // If no application subunit exists, the counter holds only the engine's ADF and
            // flatbed images.
            foreach (XmlNode scannerNode in this.xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:ScannerEngineSubunit", nsmgrpudyn))
            {
                scans.Total += Convert.ToInt32(scannerNode.SelectSingleNode("dd:AdfImages", nsmgr).InnerText);
                scans.Total += Convert.ToInt32(scannerNode.SelectSingleNode("dd:FlatbedImages", nsmgr).InnerText);
            }
            Statistic.AddCounter(_printerDevice, scans);


        }
    }
}
