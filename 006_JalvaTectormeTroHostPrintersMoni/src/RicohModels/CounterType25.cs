/*
 * Reads eight counters for one device over SNMP and registers each one with Statistic.AddCounter,
 * reusing one Counter variable that is reassigned after each registration. Each counter is filled
 * in one of three ways. It may read a total and one split and derive the other, read both splits
 * and sum them into the total, or read a total alone. Supplies are left to the base class.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    public class CounterType25 : RicohStatistics
    {
        /// <summary>
        /// Stores the device used by every read and AddCounter call in LoadCountersList.
        /// </summary>
        public CounterType25(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override void LoadCountersList()
        {
            Counter COUNT;

            COUNT = new Counter(CounterType.General);
            COUNT.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);

            COUNT.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.14", _printerDevice);
            // Colour is whatever part of the general total is not mono, for example 1200 minus 900
            // gives 300.
            COUNT.Color = COUNT.Total - COUNT.Mono;
            Statistic.AddCounter(_printerDevice, COUNT);

            COUNT = new Counter(CounterType.NUM_PRINT_PAGES);
            COUNT.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.8", _printerDevice);
            COUNT.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.9", _printerDevice);
            COUNT.Color = COUNT.Total - COUNT.Mono;
            Statistic.AddCounter(_printerDevice, COUNT);

            COUNT = new Counter(CounterType.NUM_SCAN_PAGES);
            COUNT.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.4.0", _printerDevice);

            // Scan colour is derived the same way, from the scan counter's own total and mono
            // reads.
            COUNT.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.3", _printerDevice);
            COUNT.Color = COUNT.Total - COUNT.Mono;
            Statistic.AddCounter(_printerDevice, COUNT);

            // Copies take only a total.
            COUNT = new Counter(CounterType.TOTAL_COPIES);
            COUNT.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.3.0", _printerDevice);

            Statistic.AddCounter(_printerDevice, COUNT);

            COUNT = new Counter(CounterType.NUM_A3A4_LARGE_PAPER_SIMPLEX);
            COUNT.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.46", _printerDevice);

            // For this counter colour is read and mono is the remainder, so the total must be read
            // first.
            COUNT.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.23", _printerDevice);
            COUNT.Mono = COUNT.Total - COUNT.Color;

            Statistic.AddCounter(_printerDevice, COUNT);

            COUNT = new Counter(CounterType.NUM_DUP_A3A4_LARGE_PAPER);
            COUNT.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.47", _printerDevice);

            Statistic.AddCounter(_printerDevice, COUNT);

            // Both splits are read and summed into Total, for example 25 colour plus 75 mono gives
            // 100.
            COUNT = new Counter(CounterType.NUM_A3A4_LARGE_PAPER_DUPLEX);
            COUNT.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.74", _printerDevice);
            COUNT.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.75", _printerDevice);
            COUNT.Total = COUNT.Color + COUNT.Mono;

            Statistic.AddCounter(_printerDevice, COUNT);

            // Only a total is read for this counter.
            COUNT = new Counter(CounterType.NUM_DUP_A3A4_LARGE_PAPER_PRINT_ONLY);
            COUNT.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.73", _printerDevice);

            Statistic.AddCounter(_printerDevice, COUNT);
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }
    }
}
