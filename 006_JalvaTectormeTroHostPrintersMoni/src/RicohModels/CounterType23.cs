/*
 * Reads the general counter, a print counter and two large-paper counters for one device over SNMP
 * and registers each one with Statistic.AddCounter; supplies are left to the base class.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    public class CounterType23 : RicohStatistics
    {

        public CounterType23(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override void LoadCountersList()
        {
            Counter COUNT;

            COUNT = new Counter(CounterType.General);
            COUNT.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);

            COUNT.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.3", _printerDevice);
            // Colour is the general total minus the mono read, for example 5000 minus 3200 gives
            // 1800.
            COUNT.Color = COUNT.Total - COUNT.Mono;
            Statistic.AddCounter(_printerDevice, COUNT);

            COUNT = new Counter(CounterType.NUM_PRINT_PAGES);
            COUNT.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.2", _printerDevice);
            // The print counter reads its mono from its own OID and derives colour the same way.
            COUNT.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.12", _printerDevice);
            COUNT.Color = COUNT.Total - COUNT.Mono;
            Statistic.AddCounter(_printerDevice, COUNT);

            // For this counter colour is read and mono is derived as total minus colour, so the
            // total read must come first.
            COUNT = new Counter(CounterType.NUM_A3A4_LARGE_PAPER_SIMPLEX);
            COUNT.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.28", _printerDevice);

            COUNT.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.15", _printerDevice);
            COUNT.Mono = COUNT.Total - COUNT.Color;

            Statistic.AddCounter(_printerDevice, COUNT);

            // Only the total is read for this counter.
            COUNT = new Counter(CounterType.NUM_DUP_A3A4_LARGE_PAPER);
            COUNT.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.29", _printerDevice);

            Statistic.AddCounter(_printerDevice, COUNT);
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }
    }
}
