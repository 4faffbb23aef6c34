/*
 * Reads the scan counters of an HP device from its product usage XML. It fetches the document and
 * finds the scanner engine subunit. It then adds three counters in order: images from the document
 * feeder, images from the flatbed, and the scan total. GetValue turns each element's text into an
 * int and gives 0 when the element is absent or not a number. The total falls back to feeder plus
 * flatbed when the device reports no positive scan total.
 */
using System;
using System.Globalization;
using System.Xml;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// Scan counters from the product usage page (LEDM ProductUsageDyn.xml) of HP devices that
    /// publish it: the images scanned from the feeder and from the flatbed, and their total.
    /// </summary>
    public class HPScanXml : HPStatistics
    {
        public HPScanXml(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            // A null document ends the read here with no counters added at all.
            XmlDocument xmlDoc = new HPXmlHelper(_printerDevice).GetProductUsageDyn();
            if (xmlDoc == null)
                return;

            // These prefixes must match the ones in the XPath queries below, since an XPath query
            // with an undeclared prefix throws instead of returning null.
            XmlNamespaceManager nm = new XmlNamespaceManager(xmlDoc.NameTable);
            nm.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");
            nm.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            XmlNode scanner = xmlDoc.SelectSingleNode("/pudyn:ProductUsageDyn/pudyn:ScannerEngineSubunit", nm);
            // When the page has no scanner subunit nothing is added, so no zero scan counters are
            // stored.
            if (scanner == null)
                return;

            Counter adf = new Counter(CounterType.ScanFromDocumentFeeder);
            adf.Total = GetValue(scanner, "dd:AdfImages", nm);
            AddCounter(_printerDevice, adf);

            Counter flatbed = new Counter(CounterType.ScanFromFlatbed);
            flatbed.Total = GetValue(scanner, "dd:FlatbedImages", nm);
            AddCounter(_printerDevice, flatbed);

            Counter scan = new Counter(CounterType.Scan);
            scan.Total = GetValue(scanner, "dd:ScanImages", nm);
            // A missing, unparsable, zero or negative ScanImages value is replaced by the sum of
            // the other two counters; for example, 120 feeder images and 30 flatbed images give a
            // total of 150.
            if (scan.Total <= 0)
                scan.Total = adf.Total + flatbed.Total;
            AddCounter(_printerDevice, scan);
        }

        /// <summary>
        /// The text is parsed with NumberStyles.Any and the invariant culture, so "1,234" reads as
        /// 1234. The cast truncates toward zero, so "12.9" gives 12.
        /// </summary>
        private static int GetValue(XmlNode node, string path, XmlNamespaceManager nm)
        {
            XmlNode value = node.SelectSingleNode(path, nm);
            double result;
            if (value != null && double.TryParse(value.InnerText, NumberStyles.Any, CultureInfo.InvariantCulture, out result))
                return (int)result;
            return 0;
        }
    }
}
