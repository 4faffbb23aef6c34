/*
 * Reads seven SNMP usage counters for one printer model, including fax in and fax out counts, and
 * registers each with Statistic.AddCounter for the device set in the constructor. Each block
 * builds a new Counter from a single OID reading. Every counter except the overall page count
 * copies that reading into both Total and Mono. Because LoadSuppliesList is not overridden,
 * supplies loading is whatever SharpStatistics provides.
 */
using JalvaTec.tormeTro.Host.Business;
using Counters = JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SharpModels
{
    /// <summary>
    /// The class is internal, so only code in the same assembly can construct it.
    /// </summary>
    internal class MXM310N : SharpStatistics
    {
        public MXM310N(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            var c = new Counters.Counter(Counters.CounterType.CounterPages);
            // The overall page count sets Total only.
            c.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counters.Counter(Counters.CounterType.CounterCopyIn);
            c.Total = c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.1.4.60", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counters.Counter(Counters.CounterType.CounterCopyOut);
            c.Total = c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.1.4.75", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counters.Counter(Counters.CounterType.DocumentsPrinted);
            c.Total = c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.4.4.60", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counters.Counter(Counters.CounterType.FaxIn);
            // The fax received and fax sent counts are each one reading stored as Total and Mono,
            // e.g. 12 faxes in gives 12 and 12.
            c.Total = c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.6.4.70", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counters.Counter(Counters.CounterType.FaxOut);
            c.Total = c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.7.4.50", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counters.Counter(Counters.CounterType.NetworkScanning);
            c.Total = c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.8.4.50", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counters.Counter(Counters.CounterType.PrinterPages);
            // Printer pages are registered last here, after network scanning, since registration
            // order follows block order.
            c.Total = c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.8.4.60", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);
        }
    }
}
