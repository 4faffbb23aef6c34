/*
 * Loads counters for one HP multifunction model from a general SNMP counter and the device's
 * product-usage XML. The XML is fetched once in the constructor, and LoadCountersList then adds
 * per-subunit print, A4-equivalent, duplex and scanner counters from it. The general, duty-cycle
 * and A4 counters are added only when their total is positive, while duplex and scanner counters
 * are always added.
 */
using System;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;
using System.Xml;
using PrintCounter = JalvaTec.tormeTro.Host.Business.Counters.Counter;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    class HPLaserJetMFPM426dw : HPStatistics
    {
        /// <summary>
        /// Set by the constructor and read by LoadCountersList without a null check.
        /// </summary>
        XmlDocument xmlDoc = null;

        public HPLaserJetMFPM426dw(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
            HPXmlHelper hpXmlHelper = new HPXmlHelper(_printerDevice, null);

            xmlDoc = hpXmlHelper.GetProductUsageDyn();
        }

        public override void LoadCountersList()
        {

            // Subunit elements are selected with the pudyn prefix and their children with dd, so
            // each query passes the manager that maps its prefix.
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlDoc.NameTable);
            nsmgr.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");

            XmlNamespaceManager nsmgrdd = new XmlNamespaceManager(xmlDoc.NameTable);
            nsmgrdd.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            PrintCounter counter;

            #region Total General

            counter = new PrintCounter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.GeneralCounter);
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);

            if (counter.Total > 0)
            {
                Statistic.AddCounter(_printerDevice, counter);
            }

            #endregion

            #region Engine (Total páginas + Dup + A4/Carta)

            // Each PrinterSubunit adds its own set of counters, so several subunits give several
            // counters of each type. The counter variable is reused, but every pass creates a new
            // object.
            foreach (XmlNode xn in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit", nsmgr))
            {
                #region Duty Cycle Sheets

                counter = new PrintCounter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.GeneralDutyCyclePages);

                counter.Total = System.Convert.ToInt32(xn.SelectSingleNode("dd:TotalImpressions", nsmgrdd).InnerText);
                counter.Mono = System.Convert.ToInt32(xn.SelectSingleNode("dd:MonochromeImpressions", nsmgrdd).InnerText);

                if (counter.Total > 0)
                {
                    Statistic.AddCounter(_printerDevice, counter);
                }

                #endregion

                #region A4 Pages

                counter = new PrintCounter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.A4PagesDutyCycle);

                // A4-equivalent figures may carry decimals, so they are parsed with the invariant
                // culture and truncated by the cast; e.g. "1234.7" becomes 1234.
                counter.Total = (int)Convert.ToDouble(xn.SelectSingleNode("dd:A4EquivalentImpressions/dd:TotalImpressions", nsmgrdd).InnerText, System.Globalization.CultureInfo.InvariantCulture);
                counter.Mono = (int)Convert.ToDouble(xn.SelectSingleNode("dd:A4EquivalentImpressions/dd:MonochromeImpressions", nsmgrdd).InnerText, System.Globalization.CultureInfo.InvariantCulture);

                if (counter.Total > 0)
                {
                    Statistic.AddCounter(_printerDevice, counter);
                }

                #endregion

                #region Duplex

                counter = new PrintCounter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.DuplexDutyCyclePages);
                counter.Total = System.Convert.ToInt32(xn.SelectSingleNode("dd:DuplexSheets", nsmgrdd).InnerText);

                Statistic.AddCounter(_printerDevice, counter);

                #endregion
            }


            #endregion

            #region Scanner Engine

            foreach (XmlNode xn in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:ScannerEngineSubunit", nsmgr))
            {
                counter = new PrintCounter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.Scanner);

                // Scanner total is the sum of ADF, flatbed and scan-to-card images; if any of the
                // three elements is missing, the method throws.
                counter.Total = System.Convert.ToInt32(xn.SelectSingleNode("dd:AdfImages", nsmgrdd).InnerText);
                counter.Total += System.Convert.ToInt32(xn.SelectSingleNode("dd:FlatbedImages", nsmgrdd).InnerText);
                counter.Total += System.Convert.ToInt32(xn.SelectSingleNode("dd:ScanToCardCount", nsmgrdd).InnerText);

                Statistic.AddCounter(_printerDevice, counter);

            }
            #endregion
        }
    }
}
