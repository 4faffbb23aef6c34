/*
 * Reads usage counters from one printer device over SNMP and registers each one as a typed
 * counter. The constructor stores the device in the inherited _printerDevice field, and both load
 * overrides read that field, so an instance serves only that device. LoadCountersList builds seven
 * counters in a fixed order. Each is a fresh Counter filled from one OID query and passed to
 * Statistic.AddCounter. Supplies loading is left to SharpStatistics.
 */
using JalvaTec.tormeTro.Host.Business;
using Counters = JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SharpModels
{
    public class M207 : SharpStatistics
    {
        public M207(PrinterDevice pd)
        {
            // Every override below reads this field, so it must be set before any load call.
            _printerDevice = pd;
        }

        public override void LoadCountersList()
        {
            var c = new Counters.Counter(Counters.CounterType.CounterPages);
            // OIDGeneral comes from the base class, and the chained assignment gives Mono and
            // Total the same reading, e.g. 5000 for both.
            c.Mono = c.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            // Each block creates a new Counter before reassigning c, so the object already handed
            // to AddCounter is not altered by later blocks.
            c = new Counters.Counter(Counters.CounterType.CounterCopyIn);
            c.Total = c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.1.4.60", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counters.Counter(Counters.CounterType.CounterCopyOut);
            c.Total = c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.1.4.75", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counters.Counter(Counters.CounterType.DocumentsPrinted);
            c.Total = c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.3.4.60", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counters.Counter(Counters.CounterType.PrinterPages);
            c.Total = c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.4.7.4.60", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counters.Counter(Counters.CounterType.NetworkScanning);
            // The scan counters set only Total, and Mono keeps whatever the Counter constructor
            // gives it.
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.4.7.4.50", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counters.Counter(Counters.CounterType.PrinterScanned);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.6.4.50", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);
        }

        public override void LoadSuppliesList()
        {
            // Adds nothing to the base behaviour, so supplies come from
            // SharpStatistics.LoadSuppliesList.
            base.LoadSuppliesList();
        }
    }
}
