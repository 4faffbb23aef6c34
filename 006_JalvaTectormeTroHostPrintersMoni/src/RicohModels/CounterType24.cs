/*
 * Reads the general counter and two large-paper counters for one device over SNMP and registers
 * each one with Statistic.AddCounter; supplies are left to the base class.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    public class CounterType24 : RicohStatistics
    {
        public CounterType24(PrinterDevice pd)
        {
            _printerDevice = pd;
        }
        
        public override void LoadCountersList()
        {
            Counter COUNT;
            
            COUNT = new Counter(CounterType.General);
            COUNT.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);

            COUNT.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.3", _printerDevice);
            // Colour is the general total minus mono, for example 2000 minus 1500 gives 500.
            COUNT.Color = COUNT.Total - COUNT.Mono;
            Statistic.AddCounter(_printerDevice, COUNT);

            // Only the total is read for this counter.
            COUNT = new Counter(CounterType.NUM_DUP_A3A4_LARGE_PAPER);
            COUNT.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.29", _printerDevice);
            Statistic.AddCounter(_printerDevice, COUNT);

            COUNT = new Counter(CounterType.NUM_A3A4_LARGE_PAPER_SIMPLEX);
            COUNT.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.28", _printerDevice);

            COUNT.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.15", _printerDevice);
            // Here colour is read and mono is the remainder, so a total of 300 with 100 colour
            // gives 200 mono.
            COUNT.Mono = COUNT.Total - COUNT.Color;

            Statistic.AddCounter(_printerDevice, COUNT);
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }
    }
}
