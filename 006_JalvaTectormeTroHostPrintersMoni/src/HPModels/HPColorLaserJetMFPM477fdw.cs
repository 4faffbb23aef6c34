/*
 * Builds usage counters for one printer from two sources: an SNMP read for the general MFP
 * counter, and the ProductUsageDyn XML that the constructor fetches once through HPXmlHelper. The
 * XML is kept in a field, so LoadCountersList works on the snapshot taken at construction and does
 * not fetch it again. Each PrinterSubunit element yields a mono/colour click counter, an
 * A4-equivalent counter and a duplex counter, and all of them go to Statistic.AddCounter for the
 * same device.
 */
using System;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.Core.Net.Protocols.SNMP;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Logging;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;
using System.Globalization;
using System.Xml;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    class HPColorLaserJetMFPM477fdw : HPStatistics
    {
        private XmlDocument xmlDoc;

        public HPColorLaserJetMFPM477fdw(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;

            var hpXmlHelper = new HPXmlHelper(this._printerDevice, null);
            this.xmlDoc = hpXmlHelper.GetProductUsageDyn();
        }
    
        public override void LoadCountersList()
        {            
            // The two managers share the document's name table but each knows one prefix: ns
            // resolves pudyn for the subunit query and ns2 resolves dd for the child fields. Each
            // query must use the manager that defines its prefix, or XPath evaluation throws.
            XmlNamespaceManager ns = new XmlNamespaceManager(this.xmlDoc.NameTable);
            ns.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");

            XmlNamespaceManager ns2 = new XmlNamespaceManager(this.xmlDoc.NameTable);
            ns2.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");
            
            Counter contOtherMfpMeters = new Counter(CounterType.MfpCounter);
            contOtherMfpMeters.Total = SnmpHelper.GetResponseInt32(this.OIDGeneral, this._printerDevice);

            if (contOtherMfpMeters.Total > 0)
                Statistic.AddCounter(this._printerDevice, contOtherMfpMeters);

            foreach (XmlNode xnPrinterSubunit in this.xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit", ns))
            {
                contOtherMfpMeters = new Counter(CounterType.MonoClick_ColorClick);

                // Convert.ToInt32 accepts only integer text here. A missing child node makes
                // SelectSingleNode return null, so either case throws out of the method.
                contOtherMfpMeters.Mono = Convert.ToInt32(xnPrinterSubunit.SelectSingleNode("dd:MonochromeImpressions", ns2).InnerText);
                contOtherMfpMeters.Color = Convert.ToInt32(xnPrinterSubunit.SelectSingleNode("dd:ColorImpressions", ns2).InnerText);
                contOtherMfpMeters.Total = contOtherMfpMeters.Mono + contOtherMfpMeters.Color;

                if (contOtherMfpMeters.Total > 0)
                    Statistic.AddCounter(this._printerDevice, contOtherMfpMeters);

                contOtherMfpMeters = new Counter(CounterType.MonoA4EquavalentClick_ColorA4EquavalentClick);

                // A4-equivalent values are parsed as invariant-culture doubles and truncated by
                // the cast, so "1234.9" becomes 1234 whatever the host locale's decimal separator
                // is.
                contOtherMfpMeters.Total = (int)Convert.ToDouble(xnPrinterSubunit.SelectSingleNode("dd:A4EquivalentImpressions/dd:TotalImpressions", ns2).InnerText, CultureInfo.InvariantCulture);
                contOtherMfpMeters.Mono = (int)Convert.ToDouble(xnPrinterSubunit.SelectSingleNode("dd:A4EquivalentImpressions/dd:MonochromeImpressions", ns2).InnerText, CultureInfo.InvariantCulture);
                contOtherMfpMeters.Color = (int)Convert.ToDouble(xnPrinterSubunit.SelectSingleNode("dd:A4EquivalentImpressions/dd:ColorImpressions", ns2).InnerText, CultureInfo.InvariantCulture);

                if (contOtherMfpMeters.Total > 0)
                    Statistic.AddCounter(this._printerDevice, contOtherMfpMeters);

                contOtherMfpMeters = new Counter(CounterType.DuplexCounter);
                contOtherMfpMeters.Total = Convert.ToInt32(xnPrinterSubunit.SelectSingleNode("dd:DuplexSheets", ns2).InnerText);
                // Unlike the other counters, the duplex counter is added even when its total is
                // zero.
                Statistic.AddCounter(this._printerDevice, contOtherMfpMeters);
            } 
        }
    }
}
