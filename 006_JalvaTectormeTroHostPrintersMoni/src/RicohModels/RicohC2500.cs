/*
 * Builds the counter list for one Ricoh colour copier, reading most values over SNMP and adding
 * each through Statistic.AddCounter. The Total counter reads a total and a colour count and
 * derives mono. Copy and CopyAdf sum separate colour and mono reads, and three further counters
 * carry one total each. A Scan counter is added only if the device's counter CGI page downloads;
 * supplies come unchanged from the base class.
 */
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.HtmlHelpers;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.Core.Net.Protocols.SNMP;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    public class RicohC2500 : RicohStatistics
    {

        public RicohC2500(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override void LoadCountersList()
        {

            Counter cUnique = new Counter(CounterType.Total);

            cUnique.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            // Mono is the remainder. For example, Total 20000 and Color 6500 give Mono 13500.
            cUnique.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.21", _printerDevice);
            cUnique.Mono = cUnique.Total - cUnique.Color;

            Statistic.AddCounter(_printerDevice, cUnique);

            /*Copy/Print Total*/
            Counter c = new Counter(CounterType.Copy);

            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.19", _printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.20", _printerDevice);
            // The Copy total is the sum of the two reads, not the general counter, so it can
            // differ from the Total counter.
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

            // Single-value counters set Total only; Mono and Color keep their defaults.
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
            // If the page cannot be downloaded, no Scan counter is added at all.
            if (html.Download("http://" + _printerDevice.IpAddressResolved + @"/web/guest/en/websys/status/getUnificationCounter.cgi", true))
            {
                c = new Counter(CounterType.Scan);
                // Labels are looked up inside the "scanner" section. A missing label leaves that
                // field unset, but the counter is still added.
                if (html.GetValueAtRigthOf("total", new Walk("scanner"), null))
                    c.Total = html.ValueBuffer;

                if (html.GetValueAtRigthOf("black", new Walk("scanner"), null))
                {
                    c.Mono = html.ValueBuffer;
                    // Scan Color is what remains of the total after black. For example, 900 total
                    // and 700 black give 200.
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
