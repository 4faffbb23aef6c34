/*
 * Reads page counters for one color laser model: an SNMP integer for total packs printed, plus
 * mono, color and A4-equivalent impression counters from the product-usage XML that HPXmlHelper
 * fetches once in the constructor. Unlike the M254dw and M452dw classes, LoadCountersList runs no
 * accent rule and records no duplex counter. Capability flags are not overridden, so they come
 * from HPStatistics.
 */
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;
using System;
using System.Xml;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    class HPColorLaserJetM452dn : HPStatistics
    {
        /// <summary>
        /// LoadCountersList dereferences this without a null check, so a null result from
        /// GetProductUsageDyn surfaces there as an exception.
        /// </summary>
        private XmlDocument xmlDoc;

        public HPColorLaserJetM452dn(Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
            var _hpLedmhelper = new HPXmlHelper(_printerDevice);
            xmlDoc = _hpLedmhelper.GetProductUsageDyn();
        }

        public override void LoadCountersList()
        {
            var _nsmgr = new XmlNamespaceManager(xmlDoc.NameTable);
            _nsmgr.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");
            var _nsddmgr = new XmlNamespaceManager(xmlDoc.NameTable);
            _nsddmgr.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            var _counter = new Counter(CounterType.TOTAL_PACKS_PRINTED);
            _counter.Total = SnmpHelper.GetResponseInt32(this.OIDGeneral, _printerDevice);
            Statistic.AddCounter(this._printerDevice, _counter);

            // Each PrinterSubunit adds one mono/color counter and one A4-equivalent counter, and
            // with none only the SNMP counter is added.
            foreach (XmlNode _node in this.xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit", _nsmgr))
            {
                _counter = new Counter(CounterType.TOTAL_A4EQUIVALENT);
                _counter.Mono = Convert.ToInt32(_node.SelectSingleNode("dd:MonochromeImpressions", _nsddmgr).InnerText);
                _counter.Color = Convert.ToInt32(_node.SelectSingleNode("dd:ColorImpressions", _nsddmgr).InnerText);
                // Sum of the two raw counts, e.g. 300 + 200 = 500.
                _counter.Total = _counter.Mono + _counter.Color;
                Statistic.AddCounter(_printerDevice, _counter);

                _counter = new Counter(CounterType.TOTAL_A4EQUIVALENT_NEW);
                // The invariant culture keeps a dot decimal separator parsing in any locale, and
                // the cast truncates, e.g. "87.9" becomes 87.
                _counter.Total = (int)Convert.ToDouble(_node.SelectSingleNode("dd:A4EquivalentImpressions/dd:TotalImpressions", _nsddmgr).InnerText, System.Globalization.CultureInfo.InvariantCulture);
                _counter.Mono = (int)Convert.ToDouble(_node.SelectSingleNode("dd:A4EquivalentImpressions/dd:MonochromeImpressions", _nsddmgr).InnerText, System.Globalization.CultureInfo.InvariantCulture);
                _counter.Color = (int)Convert.ToDouble(_node.SelectSingleNode("dd:A4EquivalentImpressions/dd:ColorImpressions", _nsddmgr).InnerText, System.Globalization.CultureInfo.InvariantCulture);
                Statistic.AddCounter(_printerDevice, _counter);
            }
        }
    }
}
