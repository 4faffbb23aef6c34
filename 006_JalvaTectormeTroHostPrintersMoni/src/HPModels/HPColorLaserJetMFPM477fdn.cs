/*
 * Builds page counters from a product-usage XML document loaded once in the constructor and from
 * an SNMP total read at OIDGeneral. Supply loading is left entirely to HPStatistics. For each
 * PrinterSubunit node the method adds mono, A4-equivalent and duplex counters, and every counter
 * is added whatever its value, zero included.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;
using System;
using System.Globalization;
using System.Xml;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPColorLaserJetMFPM477fdn : HPStatistics
    {        
        XmlDocument xmlDoc;
        public HPColorLaserJetMFPM477fdn(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;            
            HPXmlHelper hpXmlHelper = new HPXmlHelper(_printerDevice, null);
            // The document is read once per instance, so the counters come from the device's state
            // when this object was created.
            xmlDoc = hpXmlHelper.GetProductUsageDyn();
        }

        public override void LoadCountersList()
        {            
            XmlNamespaceManager xmlns = new XmlNamespaceManager(xmlDoc.NameTable);
            xmlns.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");

            // The two managers share the document's NameTable: xmlns resolves the subunit path and
            // xmlns1 resolves the child elements.
            XmlNamespaceManager xmlns1 = new XmlNamespaceManager(xmlDoc.NameTable);
            xmlns1.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            #region ImpressaoTotal
            Counter counterImpTotal = new Counter(CounterType.TotalPPM);
            counterImpTotal.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counterImpTotal);
            #endregion

            foreach (XmlNode XMLsubUnit in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit", xmlns))
            {
                #region ImpressoesMono
                Counter counterMono = new Counter(CounterType.PPMMono);
                counterMono.Mono = Convert.ToInt32(XMLsubUnit.SelectSingleNode("dd:MonochromeImpressions", xmlns1).InnerText);
                counterMono.Color = Convert.ToInt32(XMLsubUnit.SelectSingleNode("dd:ColorImpressions", xmlns1).InnerText);
                // Total is the sum of the two parts rather than a TotalImpressions element, so 900
                // mono and 300 colour give 1200.
                counterMono.Total = counterMono.Mono + counterMono.Color;
                Statistic.AddCounter(_printerDevice, counterMono);
                #endregion

                #region ImpressoesA4
                Counter counterA4 = new Counter(CounterType.A4Page);
                // Values are parsed with the invariant culture and truncated by the cast, so
                // "12.5" becomes 12.
                counterA4.Total = (int)Convert.ToDouble(XMLsubUnit.SelectSingleNode("dd:A4EquivalentImpressions/dd:TotalImpressions", xmlns1).InnerText, CultureInfo.InvariantCulture);
                counterA4.Mono = (int)Convert.ToDouble(XMLsubUnit.SelectSingleNode("dd:A4EquivalentImpressions/dd:MonochromeImpressions", xmlns1).InnerText, CultureInfo.InvariantCulture);
                counterA4.Color = (int)Convert.ToDouble(XMLsubUnit.SelectSingleNode("dd:A4EquivalentImpressions/dd:ColorImpressions", xmlns1).InnerText, CultureInfo.InvariantCulture);
                Statistic.AddCounter(_printerDevice, counterA4);
                #endregion

                #region ImpressoesDuplex
                Counter counterDuplex = new Counter(CounterType.TwoFacesPage);
                // A missing DuplexSheets element gives a null node and an exception on InnerText,
                // which stops the counters for any later subunits.
                counterDuplex.Total = Convert.ToInt32(XMLsubUnit.SelectSingleNode("dd:DuplexSheets", xmlns1).InnerText);
                Statistic.AddCounter(_printerDevice, counterDuplex);
                #endregion
            }
        }
    }
}
