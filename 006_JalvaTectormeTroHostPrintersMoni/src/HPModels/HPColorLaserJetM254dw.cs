/*
 * Reads page counters for one color laser model from an SNMP integer and from the product-usage
 * XML that HPXmlHelper fetches once in the constructor. LoadCountersList runs HPAccentCountersRule
 * for the device, adds the SNMP total-packs counter, then walks each PrinterSubunit node and adds
 * impression, A4-equivalent and duplex counters to Statistic. Because the XML is cached at
 * construction, the XML counters reflect the device state at that moment, not at the call.
 */
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;
using System;
using System.Xml;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPColorLaserJetM254dw : HPStatistics
    {
        /// <summary>
        /// Set only by the constructor and read by LoadCountersList; it is dereferenced without a
        /// null check.
        /// </summary>
        private XmlDocument xmlDoc;

        public HPColorLaserJetM254dw(Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
            var _hpLedmhelper = new HPXmlHelper(_printerDevice);
            xmlDoc = _hpLedmhelper.GetProductUsageDyn();
        }

        /// <summary>
        /// Capability flags are fixed for this model rather than queried: color and duplex are set
        /// true, and copier, fax and scan are set false.
        /// </summary>
        public override void GetIsCopier()
        {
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
            new HPAccentCountersRule(_printerDevice).LoadCountersList();
            // Both managers share the document's NameTable; pudyn resolves the subunit path and dd
            // resolves the counter fields below it.
            var _nsmgr = new XmlNamespaceManager(xmlDoc.NameTable);
            _nsmgr.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");
            var _nsddmgr = new XmlNamespaceManager(xmlDoc.NameTable);
            _nsddmgr.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            var _counter = new Counter(CounterType.TOTAL_PACKS_PRINTED);
            _counter.Total = SnmpHelper.GetResponseInt32(this.OIDGeneral, _printerDevice);
            Statistic.AddCounter(this._printerDevice, _counter);

            // Each PrinterSubunit adds its own three counters, and with no subunit only the SNMP
            // counter is added. A missing child element makes SelectSingleNode return null, so the
            // InnerText read throws and ends the method.
            foreach (XmlNode _node in this.xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit", _nsmgr))
            {
                _counter = new Counter(CounterType.TOTAL_A4EQUIVALENT);
                _counter.Mono = Convert.ToInt32(_node.SelectSingleNode("dd:MonochromeImpressions", _nsddmgr).InnerText);
                _counter.Color = Convert.ToInt32(_node.SelectSingleNode("dd:ColorImpressions", _nsddmgr).InnerText);
                // Total is derived rather than read, e.g. 300 mono and 200 color give 500.
                _counter.Total = _counter.Mono + _counter.Color;
                Statistic.AddCounter(_printerDevice, _counter);

                _counter = new Counter(CounterType.TOTAL_A4EQUIVALENT_NEW);
                // These values are parsed with the invariant culture, so a dot separator works in
                // any locale, and the int cast truncates, e.g. "1234.75" becomes 1234.
                _counter.Total = (int)Convert.ToDouble(_node.SelectSingleNode("dd:A4EquivalentImpressions/dd:TotalImpressions", _nsddmgr).InnerText, System.Globalization.CultureInfo.InvariantCulture);
                _counter.Mono = (int)Convert.ToDouble(_node.SelectSingleNode("dd:A4EquivalentImpressions/dd:MonochromeImpressions", _nsddmgr).InnerText, System.Globalization.CultureInfo.InvariantCulture);
                _counter.Color = (int)Convert.ToDouble(_node.SelectSingleNode("dd:A4EquivalentImpressions/dd:ColorImpressions", _nsddmgr).InnerText, System.Globalization.CultureInfo.InvariantCulture);
                Statistic.AddCounter(_printerDevice, _counter);

                _counter = new Counter(CounterType.Duplex);
                _counter.Total = Convert.ToInt32(_node.SelectSingleNode("dd:DuplexSheets", _nsddmgr).InnerText);
                Statistic.AddCounter(_printerDevice, _counter);
            }
        }
    }
}
