/*
 * Reads this model's page counters from a product-usage XML document fetched once in the
 * constructor, together with a total taken from the OIDGeneral SNMP value. After the base supply
 * loader runs, every supply's serial number is cleared. For each PrinterSubunit node,
 * LoadCountersList adds mono, A4-equivalent and duplex counters. The total, mono and A4 counters
 * are added only when their Total is above zero, while the duplex counter is always added.
 */
using System;
using System.Xml;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    class HPColorLaserJetMFPM476dw : HPStatistics
    {
        /// <summary>
        /// The document is fetched at construction, so the counters reflect the device at that time
        /// and not at the time LoadCountersList runs.
        /// </summary>
        XmlDocument xmlDoc;
        public HPColorLaserJetMFPM476dw(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
            HPXmlHelper hpXmlHelper = new HPXmlHelper(_printerDevice, null);
            xmlDoc = hpXmlHelper.GetProductUsageDyn();
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            // Whatever serial number the base loader stored is replaced with an empty string for
            // every supply.
            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                supply.SerialNumber = string.Empty;
            }
        }

        public override void LoadCountersList()
        {
            XmlNamespaceManager xmlns = new XmlNamespaceManager(xmlDoc.NameTable);
            xmlns.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");

            // Both managers share the document's NameTable. Subunit paths use xmlns and child
            // elements use xmlns1, so each prefix resolves only through its own manager.
            XmlNamespaceManager xmlns1 = new XmlNamespaceManager(xmlDoc.NameTable);
            xmlns1.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            #region ImpressaoTotal
            Counter counterImpTotal = new Counter(CounterType.TotalPPM);
            counterImpTotal.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            if (counterImpTotal.Total > 0)
            {
                Statistic.AddCounter(_printerDevice, counterImpTotal);
            }
            #endregion

            foreach (XmlNode XMLsubUnit in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit", xmlns))
            {
                #region ImpressoesMono
                Counter counterMono = new Counter(CounterType.PPMMono);
                // Total, Mono and Color are each taken from their own XML element; Total is not
                // recomputed from the parts.
                counterMono.Total = Convert.ToInt32(XMLsubUnit.SelectSingleNode("dd:TotalImpressions", xmlns1).InnerText);
                counterMono.Mono = Convert.ToInt32(XMLsubUnit.SelectSingleNode("dd:MonochromeImpressions", xmlns1).InnerText);
                counterMono.Color = Convert.ToInt32(XMLsubUnit.SelectSingleNode("dd:ColorImpressions", xmlns1).InnerText);
                if (counterMono.Total > 0)
                {
                    Statistic.AddCounter(_printerDevice, counterMono);
                }
                #endregion

                #region ImpressoesA4
                Counter counterA4 = new Counter(CounterType.A4Page);
                // A4-equivalent values can be fractional. They are parsed with the invariant
                // culture and truncated by the cast, so "1234.9" becomes 1234.
                counterA4.Total = (int)Convert.ToDouble(XMLsubUnit.SelectSingleNode("dd:A4EquivalentImpressions/dd:TotalImpressions", xmlns1).InnerText, System.Globalization.CultureInfo.InvariantCulture);
                counterA4.Mono = (int)Convert.ToDouble(XMLsubUnit.SelectSingleNode("dd:A4EquivalentImpressions/dd:MonochromeImpressions", xmlns1).InnerText, System.Globalization.CultureInfo.InvariantCulture);
                counterA4.Color = (int)Convert.ToDouble(XMLsubUnit.SelectSingleNode("dd:A4EquivalentImpressions/dd:ColorImpressions", xmlns1).InnerText, System.Globalization.CultureInfo.InvariantCulture);
                if (counterA4.Total > 0)
                {
                    Statistic.AddCounter(_printerDevice, counterA4);
                }
                #endregion

                #region ImpressoesDuplex
                Counter counterDuplex = new Counter(CounterType.TwoFacesPage);
                // If an element is missing, SelectSingleNode returns null and reading InnerText
                // throws, and nothing in this method catches it.
                counterDuplex.Total = Convert.ToInt32(XMLsubUnit.SelectSingleNode("dd:DuplexSheets", xmlns1).InnerText);
                Statistic.AddCounter(_printerDevice, counterDuplex);
                #endregion
            }
        }
    }
}
