/*
 * Reports counters for one printer from two sources: SNMP reads for the core counters and the
 * ProductUsageDyn XML document for per-engine counters. The constructor fetches that XML once
 * through HPXmlHelper and keeps it in xmlDoc, so LoadCountersList reads the document as it was
 * when the object was built. For each PrinterSubunit node the method derives color counts as total
 * minus monochrome and adds the counters through Statistic.AddCounter.
 */
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;
using System;
using System.Globalization;
using System.Xml;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    class HPLaserJet400M401dn : HPStatistics
    {
        /// <summary>
        /// Loaded once in the constructor; LoadCountersList needs it to be non-null.
        /// </summary>
        XmlDocument xmlDoc;

        public HPLaserJet400M401dn(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
            var hpXmlHelper = new HPXmlHelper(_printerDevice, null);//Carregar o xml e mapear.
            
            xmlDoc = hpXmlHelper.GetProductUsageDyn();//ProductUsageDyn
        }

        public override void LoadCountersList()
        {
            // Two prefixes share one name table: pudyn for the container elements and dd for the
            // dictionary elements inside each subunit. The XPath queries below only match if these
            // URIs match the document.
            var nsMgr = new XmlNamespaceManager(xmlDoc.NameTable);
            nsMgr.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");

            var nsMgrDic = new XmlNamespaceManager(xmlDoc.NameTable);
            nsMgrDic.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");


            //Core
            Counter counter = new Counter(CounterType.PrintOut);//Counter = 20
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            // Added only when positive, unlike the next counter, which is always added.
            if (counter.Total > 0) Statistic.AddCounter(_printerDevice, counter);
           
            counter = new Counter(CounterType.PrintOutCopiasFax);//128
            counter.Total = SnmpHelper.GetResponseInt32("1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.2.5.0", _printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.2.6.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);


            //Engine
            var nodes = xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit", nsMgr);
            // Each PrinterSubunit yields up to three counters. Every child element read below must
            // exist, because InnerText is read straight from the selected node.
            foreach(XmlNode node in nodes)
            {
                counter = new Counter(CounterType.PrintOut_Legacy_DigCopier_MfgCopyCount);//1000
                counter.Total = Convert.ToInt32(node.SelectSingleNode("dd:TotalImpressions", nsMgrDic).InnerText);
                counter.Mono = Convert.ToInt32(node.SelectSingleNode("dd:MonochromeImpressions", nsMgrDic).InnerText);
                // For example, 1500 total and 1200 mono give 300 color.
                counter.Color = counter.Total - counter.Mono;
                if (counter.Total > 0) Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.PrintOut_Legacy_DigCopier_MfgCopyCount_A4);//1001
                // A4-equivalent values are parsed as decimals in invariant culture and truncated
                // by the cast, so '1234.9' becomes 1234.
                counter.Total = (int)Convert.ToDouble(node.SelectSingleNode("dd:A4EquivalentImpressions/dd:TotalImpressions", nsMgrDic).InnerText, CultureInfo.InvariantCulture);
                counter.Mono = (int)Convert.ToDouble(node.SelectSingleNode("dd:A4EquivalentImpressions/dd:MonochromeImpressions", nsMgrDic).InnerText, CultureInfo.InvariantCulture);
                counter.Color = counter.Total - counter.Mono;
                if (counter.Total > 0) Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.PrintOutImpressoes);//12
                // The duplex count is added even when it is zero.
                counter.Total = Convert.ToInt32(node.SelectSingleNode("dd:DuplexSheets", nsMgrDic).InnerText);
                Statistic.AddCounter(_printerDevice, counter);
            }
        }
    }
}
