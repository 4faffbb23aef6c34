/*
 * Builds the counter list for one Ricoh colour copier from SNMP reads, with one
 * Statistic.AddCounter call per counter. It adds a Total from the general OID, then Copy and
 * CopyAdf counters whose totals sum separately read colour and mono values, then three
 * single-value counters. A Scan counter follows only when the device's counter CGI page downloads,
 * with values taken by HtmlHelper lookups. Supplies are left to the base class.
 */
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.HtmlHelpers;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.Core.Net.Protocols.SNMP;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    public class RicohC2000 : RicohStatistics
    {

        public RicohC2000(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override void LoadCountersList()
        {

            Counter cUnique = new Counter(CounterType.Total);

            // Only Total is set; Mono and Color keep the Counter defaults.
            cUnique.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);

            Statistic.AddCounter(_printerDevice, cUnique);

            /*Copy/Print Total*/
            Counter c = new Counter(CounterType.Copy);
            
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.19", _printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.20", _printerDevice);
            // Total is derived, not read. For example, Color 300 and Mono 1200 give 1500.
            c.Total = c.Mono + c.Color;

            Statistic.AddCounter(_printerDevice, c);

            /*Copy/Print ADF*/
            c = new Counter(CounterType.CopyAdf);

            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.17", _printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.18", _printerDevice);
            c.Total = c.Mono + c.Color;

            Statistic.AddCounter(_printerDevice, c);

            /*Copy/Print Erasure*/
            c = new Counter(CounterType.CopyEraserDocument);

            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.6", _printerDevice);

            Statistic.AddCounter(_printerDevice, c);

            /*Copy Dual Page*/
            c = new Counter(CounterType.CopyDualPage);

            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.41", _printerDevice);

            Statistic.AddCounter(_printerDevice, c);

            /*Copy Duplex*/
            c = new Counter(CounterType.CopyDuplex);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.42", _printerDevice);

            Statistic.AddCounter(_printerDevice, c);

            HtmlHelper html = new HtmlHelper();
            // A failed download skips the Scan counter entirely instead of adding one with zeros.
            if (html.Download("http://" + _printerDevice.IpAddressResolved + @"/web/guest/en/websys/status/getUnificationCounter.cgi", true))
            {
                c = new Counter(CounterType.Scan);
                // Each value is taken from the right of a label inside the "scanner" section. A
                // lookup that fails leaves that field unset, but the counter is still added.
                if (html.GetValueAtRigthOf("total", new Walk("scanner"), null))
                    c.Total = html.ValueBuffer;

                if (html.GetValueAtRigthOf("black", new Walk("scanner"), null))
                {
                    c.Mono = html.ValueBuffer;
                    // Color is derived only when the black value is found. For example, total 800
                    // and black 650 give Mono 650 and Color 150. If "total" was not found, Color
                    // is still computed from Total's default.
                    c.Color = c.Total - c.Mono;
                }
                Statistic.AddCounter(_printerDevice, c);
            }
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }

    }
}
