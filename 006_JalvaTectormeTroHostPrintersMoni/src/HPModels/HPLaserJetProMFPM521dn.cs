/*
 * Collects usage counters for an HP LaserJet Pro MFP model from a product usage document fetched
 * once in the constructor. It also reads a page total over SNMP through the inherited OIDGeneral.
 * Totals and A4-equivalent figures are recorded only when positive, duplex sheets always, and
 * scanner figures are summed into one Scan counter. Supplies, capability flags and firmware come
 * unchanged from HPStatistics.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;
using System;
using System.Xml;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    class HPLaserJetProMFPM521dn : HPStatistics

    {
        /// <summary>
        /// Snapshot reused by every LoadCountersList call.
        /// </summary>
        XmlDocument xmlDoc;
        public HPLaserJetProMFPM521dn(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;

            // Built from the device stored just above, so the helper fetches from this printer.
            HPXmlHelper xmlHelper = new HPXmlHelper(this._printerDevice, null);

            this.xmlDoc = xmlHelper.GetProductUsageDyn();
        }
        public override void LoadCountersList()
        {
            #region ProductUsageDyn
            //NameSpaces
            XmlNamespaceManager nsmgrP = new XmlNamespaceManager(xmlDoc.NameTable);
            // pudyn is resolved through nsmgrP for subunit paths, dd through nsmgrDD for child
            // values.
            nsmgrP.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");
            XmlNamespaceManager nsmgrDD = new XmlNamespaceManager(xmlDoc.NameTable);
            nsmgrDD.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            //Counter / dynamic
            Counter counter = new Counter(CounterType.Total);
            // A zero or negative reading adds no Total counter.
            counter.Total = SnmpHelper.GetResponseInt32(this.OIDGeneral, this._printerDevice);
            if (counter.Total > 0)
            {
                Statistic.AddCounter(this._printerDevice, counter);
            }

            //PrinterSubunit
            foreach (XmlNode node in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit", nsmgrP))
            {
                //Totals
                counter = new Counter(CounterType.Mono);
                // A missing element here makes the InnerText access throw and ends the method;
                // counters added earlier stay.
                counter.Total = Convert.ToInt32(node.SelectSingleNode("dd:TotalImpressions", nsmgrDD).InnerText);
                counter.Mono = Convert.ToInt32(node.SelectSingleNode("dd:MonochromeImpressions", nsmgrDD).InnerText);
                if (counter.Total > 0)
                {
                    Statistic.AddCounter(this._printerDevice, counter);
                }
                //Comulative
                counter = new Counter(CounterType.A4_PlusTotals);
                // Invariant-culture double parse, then truncation toward zero: 987.9 becomes 987.
                counter.Total = (int)Convert.ToDouble(node.SelectSingleNode("dd:A4EquivalentImpressions/dd:TotalImpressions", nsmgrDD).InnerText, System.Globalization.CultureInfo.InvariantCulture);
                counter.Mono = (int)Convert.ToDouble(node.SelectSingleNode("dd:A4EquivalentImpressions/dd:MonochromeImpressions", nsmgrDD).InnerText, System.Globalization.CultureInfo.InvariantCulture);
                if (counter.Total > 0)
                {
                    Statistic.AddCounter(this._printerDevice, counter);
                }
                //DuplexSheets
                counter = new Counter(CounterType.DuplexSheets);
                // Recorded even when zero.
                counter.Total = Convert.ToInt32(node.SelectSingleNode("dd:DuplexSheets", nsmgrDD).InnerText);
                Statistic.AddCounter(this._printerDevice, counter);
            }

            //ScannerEngineSubunit
            foreach (XmlNode node in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:ScannerEngineSubunit", nsmgrP))
            {
                //Scan
                counter = new Counter(CounterType.Scan);

                // Three scanner figures are summed: 10 ADF, 5 flatbed and 0 scan-to-card images
                // give a Total of 15.
                counter.Total = Convert.ToInt32(node.SelectSingleNode("dd:AdfImages", nsmgrDD).InnerText);
                counter.Total += Convert.ToInt32(node.SelectSingleNode("dd:FlatbedImages", nsmgrDD).InnerText);
                counter.Total += Convert.ToInt32(node.SelectSingleNode("dd:ScanToCardCount", nsmgrDD).InnerText);

                Statistic.AddCounter(this._printerDevice, counter);
            }

            #endregion
        }
    }


}
