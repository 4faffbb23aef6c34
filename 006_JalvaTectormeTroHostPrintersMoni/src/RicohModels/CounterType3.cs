/*
 * Reads six counters for one device over SNMP and registers each one with Statistic.AddCounter.
 * Every page is treated as mono: each counter's Mono is set equal to its Total, and Color is never
 * assigned. Supplies are left to the base class.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    public class CounterType3 : RicohStatistics
    {
        /// <summary>
        /// Keeps the device that every SNMP read and AddCounter call in LoadCountersList targets.
        /// </summary>
        public CounterType3(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override void LoadCountersList()
        {
            Counter COUNT;

            COUNT = new Counter(CounterType.General);
            COUNT.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            // No split is read from the device; the whole total is copied into Mono, so a total of
            // 4000 gives 4000 mono.
            COUNT.Mono = COUNT.Total;
            Statistic.AddCounter(_printerDevice, COUNT);

            // The same pattern repeats for every counter below. Total must be read before Mono
            // copies it, or Mono would take the new Counter's starting value.
            COUNT = new Counter(CounterType.NUM_PRINT_PAGES);
            COUNT.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.2.0", _printerDevice);
            COUNT.Mono = COUNT.Total;
            Statistic.AddCounter(_printerDevice, COUNT);

            COUNT = new Counter(CounterType.NUM_SCAN_PAGES);
            COUNT.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.4.0", _printerDevice);
            COUNT.Mono = COUNT.Total;
            Statistic.AddCounter(_printerDevice, COUNT);

            COUNT = new Counter(CounterType.NUM_DUP_A3A4_LARGE_PAPER);
            COUNT.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.8", _printerDevice);
            COUNT.Mono = COUNT.Total;
            Statistic.AddCounter(_printerDevice, COUNT);

            COUNT = new Counter(CounterType.NUM_A3A4_LARGE_PAPER_SIMPLEX);
            COUNT.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.7", _printerDevice);
            COUNT.Mono = COUNT.Total;
            Statistic.AddCounter(_printerDevice, COUNT);

            COUNT = new Counter(CounterType.NUM_A3A4_LARGE_PAPER_DUPLEX);
            COUNT.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.12", _printerDevice);
            COUNT.Mono = COUNT.Total;
            Statistic.AddCounter(_printerDevice, COUNT);
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }
    }
}
