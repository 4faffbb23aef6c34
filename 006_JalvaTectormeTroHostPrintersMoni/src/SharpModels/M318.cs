/*
 * Collects seven usage counters for one printer model over SNMP and hands each to
 * Statistic.AddCounter, keyed by the device stored at construction. Each counter is a new Counter
 * object filled from a single OID reading. The page and scan counts set Total alone, while the
 * copy, document and print counts set both Total and Mono. Supplies are loaded by the base class
 * unchanged.
 */
using JalvaTec.tormeTro.Host.Business;
using Counters = JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SharpModels
{
    public class M318 : SharpStatistics
    {
        public M318(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override void LoadCountersList()
        {
            var c = new Counters.Counter(Counters.CounterType.CounterPages);
            // Unlike the copy and print counters below, the overall page count from OIDGeneral
            // fills Total only, leaving Mono at its constructed value.
            c.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counters.Counter(Counters.CounterType.CounterCopyIn);
            // The chained assignment puts one copy reading in both fields, so a reading of 1200
            // lands in both Total and Mono.
            c.Total = c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.1.4.60", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counters.Counter(Counters.CounterType.CounterCopyOut);
            c.Total = c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.1.4.75", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counters.Counter(Counters.CounterType.DocumentsPrinted);
            // The documents, printer and scan OIDs differ from sibling models whose code is
            // otherwise identical, so edits must keep this model's own paths.
            c.Total = c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.5.4.60", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counters.Counter(Counters.CounterType.PrinterPages);
            c.Total = c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.10.4.60", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counters.Counter(Counters.CounterType.NetworkScanning);
            // The network-scanning and scanned counts set Total only.
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.10.4.50", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counters.Counter(Counters.CounterType.PrinterScanned);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.8.4.50", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);
        }

        public override void LoadSuppliesList()
        {
            // Adds nothing to the base behaviour, so supplies come from SharpStatistics.
            base.LoadSuppliesList();
        }
    }
}
