/*
 * Combines SNMP with the device's web page. The impression total comes from the general OID, while
 * mono, color and scan counts are scraped from the dcounter.cgi page at the resolved IP address.
 * The URL and trace writer are set in the constructor, and LoadCountersList depends on them.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Tracer;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    internal class IR3100C : CanonStatistics
    {
        string _urlDeviceStatistics;
        /// <summary>
        /// Static, so each new instance replaces the trace writer that every IR3100C instance
        /// shares.
        /// </summary>
        static TraceHelper _trace;
        public IR3100C(PrinterDevice printerDevice)
        {

            _printerDevice = printerDevice;
            _urlDeviceStatistics = "http://" + _printerDevice.IpAddressResolved + "/dcounter.cgi?";
            _trace = new TraceHelper("Monitoration", printerDevice.AddressName);
            _trace.Write("IR3100C Model :" + printerDevice.Model);
            _trace.Write("Page Model :" + _urlDeviceStatistics);
        }

        public override void LoadCountersList()
        {

            Counter totalCounter = new Counter(CounterType.TotalImpressions);
            totalCounter.Total = SnmpHelper.GetResponseInt32(this.OIDGeneral, _printerDevice);
            // Added before the download, so the total is recorded even when the page cannot be
            // fetched.
            Statistic.AddCounter(_printerDevice, totalCounter);
            
            HtmlHelper html = new HtmlHelper();
            if (html.Download(_urlDeviceStatistics,true))
            {
                Counter c = new Counter(CounterType.MonoAndColor);
                // A value is taken only when its lookup succeeds; otherwise Mono or Color keeps
                // what the new Counter starts with.
                if (html.GetValueAtRigthOfLastIndex("109"))
                    c.Mono = html.ValueBuffer;
                if (html.GetValueAtRigthOfLastIndex("124"))
                    c.Color = html.ValueBuffer;
                // Total is the sum of the two scraped parts, e.g. mono 1200 and color 300 give
                // 1500.
                c.Total = c.Mono + c.Color;               

                Statistic.AddCounter(this._printerDevice, c);

                c = new Counter(CounterType.Scans);
                if (html.GetValueAtRigthOfLastIndex("501"))
                    c.Total = html.ValueBuffer;
                Statistic.AddCounter(this._printerDevice, c);
            }
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }
    }
}
