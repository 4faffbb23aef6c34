/*
 * Loads counters for one Ricoh colour copier entirely over SNMP. LoadCountersList adds seven
 * counters in a fixed sequence through Statistic.AddCounter. Total derives mono from a colour
 * read, and the Copy, CopyAdf and Scan totals sum colour and mono reads. CopyDualPage, CopyDuplex
 * and CopyEraserDocument each come from a single read. Supplies come unchanged from the base
 * class.
 */
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.Core.Net.Protocols.SNMP;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    public class RicohC3300 : RicohStatistics
    {

        public RicohC3300(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override void LoadCountersList()
        {

            Counter cUnique = new Counter(CounterType.Total);

            cUnique.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            cUnique.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.21", _printerDevice);
            // Mono is Total minus the colour read. For example, 10000 and 3000 give 7000.
            cUnique.Mono = cUnique.Total - cUnique.Color;

            Statistic.AddCounter(_printerDevice, cUnique);

            /*Copy/Print Total*/
            Counter c = new Counter(CounterType.Copy);

            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.19", _printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.20", _printerDevice);
            c.Total = c.Mono + c.Color;

            Statistic.AddCounter(_printerDevice, c);

            /*Copy/Print ADF*/
            c = new Counter(CounterType.CopyAdf);

            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.17", _printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.18", _printerDevice);
            c.Total = c.Mono + c.Color;

            Statistic.AddCounter(_printerDevice, c);

            /*Copy/Print Erasure*/
            c = new Counter(CounterType.Scan);

            // Scan is read over SNMP (indexes 75 and 76) rather than from a web page, and its
            // total is their sum.
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.75", _printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.76", _printerDevice);
            c.Total = c.Mono + c.Color;

            Statistic.AddCounter(_printerDevice, c);

            /*Copy Dual Page*/
            c = new Counter(CounterType.CopyDualPage);

            // Only Total is set for this counter and the next one.
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.66", _printerDevice); ;

            Statistic.AddCounter(_printerDevice, c);

            /*Copy Duplex*/
            c = new Counter(CounterType.CopyDuplex);

            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.67", _printerDevice);

            Statistic.AddCounter(_printerDevice, c);

            /*Copy Group (Max-Min)*/
            c = new Counter(CounterType.CopyEraserDocument);
            // Mono and Total both take index 6, so this counter reports all of its pages as mono.
            c.Mono = c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.6", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

        }

    }
}
