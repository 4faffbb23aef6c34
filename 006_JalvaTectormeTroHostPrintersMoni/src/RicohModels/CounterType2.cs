/*
 * Reads three counters for one device over SNMP and registers each one with Statistic.AddCounter;
 * supplies are left to the base class.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    public class CounterType2 : RicohStatistics
    {
        public CounterType2(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override void LoadCountersList()
        {
            Counter COUNT;

            COUNT = new Counter(CounterType.General);
            COUNT.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);

            // The general counter reads both splits directly instead of deriving one, so here Mono
            // plus Color need not equal Total.
            COUNT.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.8", _printerDevice);
            COUNT.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.7", _printerDevice);
            Statistic.AddCounter(_printerDevice, COUNT);

            COUNT = new Counter(CounterType.NUM_PRINT_PAGES);
            COUNT.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.2", _printerDevice);
            COUNT.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.3", _printerDevice);
            // Colour is derived as the print total minus mono, for example 800 minus 650 gives
            // 150.
            COUNT.Color = COUNT.Total - COUNT.Mono;
            Statistic.AddCounter(_printerDevice, COUNT);

            COUNT = new Counter(CounterType.NUM_DUP_A3A4_LARGE_PAPER);
            // Only the total is read for this counter.
            COUNT.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.20", _printerDevice);

            Statistic.AddCounter(_printerDevice, COUNT);
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }
    }
}
