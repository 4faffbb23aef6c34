/*
 * Collects the same counters as the M254dw class. HPAccentCountersRule runs first for the device,
 * then an SNMP total-packs counter is added, then each PrinterSubunit of the product-usage XML
 * cached in the constructor yields impression, A4-equivalent and duplex counters. Capability flags
 * are not overridden here, so they come from HPStatistics.
 */
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;
using System;
using System.Xml;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    class HPColorLaserJetM452dw : HPStatistics
    {
        private XmlDocument xmlDoc;

        public HPColorLaserJetM452dw(Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
            var _hpLedmhelper = new HPXmlHelper(_printerDevice);
            xmlDoc = _hpLedmhelper.GetProductUsageDyn();
        }

        public override void LoadCountersList()
        {
            // Runs before any counter below is added, so its counters are recorded first for the
            // device.
            new HPAccentCountersRule(_printerDevice).LoadCountersList();
            var _nsmgr = new XmlNamespaceManager(xmlDoc.NameTable);
            _nsmgr.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");
            var _nsddmgr = new XmlNamespaceManager(xmlDoc.NameTable);
            _nsddmgr.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            var _counter = new Counter(CounterType.TOTAL_PACKS_PRINTED);
            _counter.Total = SnmpHelper.GetResponseInt32(this.OIDGeneral, _printerDevice);
            Statistic.AddCounter(this._printerDevice, _counter);

            // A subunit missing any of the read elements throws on InnerText, which ends the
            // method. AddCounter calls that were already made are not undone.
            foreach (XmlNode _node in this.xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit", _nsmgr))
            {
                _counter = new Counter(CounterType.TOTAL_A4EQUIVALENT);
                _counter.Mono = Convert.ToInt32(_node.SelectSingleNode("dd:MonochromeImpressions", _nsddmgr).InnerText);
                _counter.Color = Convert.ToInt32(_node.SelectSingleNode("dd:ColorImpressions", _nsddmgr).InnerText);
                // Total is derived, not read, e.g. 1200 mono plus 800 color gives 2000.
                _counter.Total = _counter.Mono + _counter.Color;
                Statistic.AddCounter(_printerDevice, _counter);

                _counter = new Counter(CounterType.TOTAL_A4EQUIVALENT_NEW);
                // Parsed with the invariant culture and truncated by the cast, e.g. "45.6" gives
                // 45.
                _counter.Total = (int)Convert.ToDouble(_node.SelectSingleNode("dd:A4EquivalentImpressions/dd:TotalImpressions", _nsddmgr).InnerText, System.Globalization.CultureInfo.InvariantCulture);
                _counter.Mono = (int)Convert.ToDouble(_node.SelectSingleNode("dd:A4EquivalentImpressions/dd:MonochromeImpressions", _nsddmgr).InnerText, System.Globalization.CultureInfo.InvariantCulture);
                _counter.Color = (int)Convert.ToDouble(_node.SelectSingleNode("dd:A4EquivalentImpressions/dd:ColorImpressions", _nsddmgr).InnerText, System.Globalization.CultureInfo.InvariantCulture);
                Statistic.AddCounter(_printerDevice, _counter);

                _counter = new Counter(CounterType.Duplex);
                // DuplexSheets is parsed with the current culture, unlike the A4-equivalent values
                // above.
                _counter.Total = Convert.ToInt32(_node.SelectSingleNode("dd:DuplexSheets", _nsddmgr).InnerText);
                Statistic.AddCounter(_printerDevice, _counter);
            }
        }
    }
}
