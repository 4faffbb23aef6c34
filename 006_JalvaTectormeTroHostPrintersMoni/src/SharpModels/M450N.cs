/*
 * Reads seven SNMP counters for one printer model and registers each with Statistic.AddCounter
 * against the stored device. Most counters come from a single OID. The printer-pages and
 * network-scanning counts each try a primary OID first. When that reading is zero or below, they
 * query a second OID and keep its value instead. Supplies loading falls through to the base class.
 */
using JalvaTec.tormeTro.Host.Business;
using Counters = JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SharpModels
{
    public class M450N : SharpStatistics
    {
        public M450N(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override void LoadCountersList()
        {
            var c = new Counters.Counter(Counters.CounterType.CounterPages);
            c.Total = c.Mono = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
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

            c = new Counters.Counter(Counters.CounterType.PrinterPages);
            // The primary reading fills both Total and Mono before the check below.
            c.Total = c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.10.4.60", _printerDevice);
            // If the .60 OID yields 0 or a negative value, the .61 OID is read and its value
            // replaces both fields. For example, 0 then 850 registers 850, while 0 then 0
            // registers 0 with no further retry.
            if (c.Total <= 0)
            {
                c.Total = c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.10.4.61", _printerDevice);
            }

            // Registration happens after the fallback, so only the final value is added.
            Statistic.AddCounter(_printerDevice, c);

            c = new Counters.Counter(Counters.CounterType.NetworkScanning);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.10.4.50", _printerDevice);
            // The same fallback applies to network scanning, from .50 then .51, but only Total is
            // set.
            if (c.Total <= 0)
            {
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.10.4.51", _printerDevice);
            }

            Statistic.AddCounter(_printerDevice, c);

            c = new Counters.Counter(Counters.CounterType.PrinterScanned);
            // PrinterScanned has no fallback, so a zero reading is registered as it is.
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.8.4.50", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);
        }

        public override void LoadSuppliesList()
        {
            // Supplies are loaded by SharpStatistics with nothing added.
            base.LoadSuppliesList();
        }
    }
}
