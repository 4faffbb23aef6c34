/*
 * Reads print, scan, copy and paper-size counters for one device over SNMP and registers each one
 * with Statistic.AddCounter. One Counter variable is reused and reassigned after each
 * registration. Most counters read a total and one split and derive the other split. The last
 * counter reads both splits and derives the total instead. Supplies are left to the base class.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    public class CounterType21 : RicohStatistics
    {
        /// <summary>
        /// Stores the device used by every read and AddCounter call in LoadCountersList.
        /// </summary>
        public CounterType21(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override void LoadCountersList()
        {
            Counter COUNT;

            COUNT = new Counter(CounterType.General);
            COUNT.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);

            COUNT.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.1.14", _printerDevice);
            // Colour is the remainder of the general total after mono, so both reads must come
            // before this line.
            COUNT.Color = COUNT.Total - COUNT.Mono;
            Statistic.AddCounter(_printerDevice, COUNT);

            COUNT = new Counter(CounterType.NUM_PRINT_PAGES);
            COUNT.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.8", _printerDevice);
            COUNT.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.9", _printerDevice);
            COUNT.Color = COUNT.Total - COUNT.Mono;
            Statistic.AddCounter(_printerDevice, COUNT);

            COUNT = new Counter(CounterType.NUM_SCAN_PAGES);
            COUNT.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.4.0", _printerDevice);

            // Mono is read separately and colour is derived from it; a scan total of 200 with 150
            // mono gives 50 colour.
            COUNT.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.3", _printerDevice);
            COUNT.Color = COUNT.Total - COUNT.Mono;
            Statistic.AddCounter(_printerDevice, COUNT);

            COUNT = new Counter(CounterType.TOTAL_COPIES);
            COUNT.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.3.0", _printerDevice);

            Statistic.AddCounter(_printerDevice, COUNT);

            COUNT = new Counter(CounterType.NUM_A3A4_LARGE_PAPER_SIMPLEX);
            // For this counter colour is read and mono is the remainder, so the total must be read
            // first.
            COUNT.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.47", _printerDevice);

            COUNT.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.23", _printerDevice);
            COUNT.Mono = COUNT.Total - COUNT.Color;

            Statistic.AddCounter(_printerDevice, COUNT);

            COUNT = new Counter(CounterType.NUM_DUP_A3A4_LARGE_PAPER);
            COUNT.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.48", _printerDevice);

            Statistic.AddCounter(_printerDevice, COUNT);

            // Both splits are read and the total is their sum, for example 40 colour plus 60 mono
            // gives 100.
            COUNT = new Counter(CounterType.NUM_A3A4_LARGE_PAPER_DUPLEX);
            COUNT.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.76", _printerDevice);
            COUNT.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.77", _printerDevice);
            COUNT.Total = COUNT.Color + COUNT.Mono;

            Statistic.AddCounter(_printerDevice, COUNT);
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }
    }
}
