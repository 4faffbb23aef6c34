/*
 * Reports fixed capability flags and builds counters for a colour duplex printer without copy, fax
 * or scan. It combines SNMP counts with the A4-equivalent figures from a product usage XML
 * document that is fetched once in the constructor. Supplies come entirely from the base class.
 * LoadCountersList adds a total counter, a mono/colour split, one A4-equivalent counter per
 * printer subunit with a nonzero total, and a duplex counter, in that order.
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
    public class HPLaserJet400ColorM451dn : HPStatistics
    {
        private XmlDocument xmlDoc;

        public HPLaserJet400ColorM451dn(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;

            // The XML is fetched here and reused by every later LoadCountersList call.
            HPXmlHelper xmlHelper = new HPXmlHelper(_printerDevice, null);
            this.xmlDoc = xmlHelper.GetProductUsageDyn();
        }


        public override void GetIsCopier()
        {
            // The flags below are fixed for this model and are not queried from the device.
            _printerDevice.IsCopier = false;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = false;
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = false;
        }

        public override void LoadCountersList()
        {
            
            //Total
            XmlNamespaceManager nsmgrpudyn = new XmlNamespaceManager(this.xmlDoc.NameTable);
            nsmgrpudyn.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(this.xmlDoc.NameTable);
            nsmgr.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            // This first Counter is replaced on the next line before it is used.
            Counter counter = new Counter();

            counter = new Counter(CounterType.PrintTotal);
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.PrintMono);
            // The total is read again from the same general OID as the PrintTotal counter above.
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            counter.Mono = counter.Total;
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.2.7.0", _printerDevice);
            // Mono is derived by subtraction, which overwrites the earlier assignment. For
            // example, a total of 5000 with 1800 colour gives 3200 mono.
            counter.Mono = counter.Total - counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            //Impressions by size
            foreach (XmlNode productNode in this.xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit", nsmgrpudyn))
            {
                // Values are parsed with the invariant culture and truncated by the int cast, so
                // "0.6" becomes 0.
                counter = new Counter(CounterType.PrintEquivalentToA4);
                counter.Total = (int)Convert.ToDouble(
                    productNode.SelectSingleNode("dd:A4EquivalentImpressions/dd:TotalImpressions", nsmgr).InnerText, CultureInfo.InvariantCulture);
                counter.Mono = (int)Convert.ToDouble(
                    productNode.SelectSingleNode("dd:A4EquivalentImpressions/dd:MonochromeImpressions", nsmgr).InnerText, CultureInfo.InvariantCulture);
                counter.Color = (int)Convert.ToDouble(
                    productNode.SelectSingleNode("dd:A4EquivalentImpressions/dd:ColorImpressions", nsmgr).InnerText, CultureInfo.InvariantCulture);
                // Subunits whose truncated A4 total is 0 or less are skipped. A total of 0.6 is
                // therefore not recorded.
                if (counter.Total > 0)
                {
                    Statistic.AddCounter(_printerDevice, counter);
                }
            }

            // The duplex counter carries only a total. Mono and Colour are explicitly set to zero.
            counter = new Counter(CounterType.PrintModeDuplex);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.2.22.0", _printerDevice);
            counter.Mono = 0;
            counter.Color = 0;
            Statistic.AddCounter(_printerDevice, counter);

        }
        /// <summary>
        /// Adds nothing beyond the base class's supply loading.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

        }
    }
}
