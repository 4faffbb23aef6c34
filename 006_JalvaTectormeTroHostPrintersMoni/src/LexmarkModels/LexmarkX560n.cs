/*
 * Reads one printer's counters over SNMP. Each counter is filled from integers fetched at fixed
 * OIDs, its missing part is derived by sum or difference, and it is passed with the device to
 * Statistic.AddCounter. Supplies come from the base load alone.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Devices.Supplies;
using Counters = JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    public class LexmarkX560n : LexmarkStatistics
    {
       
        public LexmarkX560n(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Adds the general, print, fax, copy and scan counters in that order. Each one is passed
        /// to Statistic.AddCounter whatever its value, zero included.
        /// </summary>
        public override void LoadCountersList()
        {
            Counter counter = new Counter(Counters.CounterType.General);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.1", _printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.34", _printerDevice);
            // Color is derived: a total of 5000 and mono of 3800 give 1200.
            counter.Color = counter.Total - counter.Mono;
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(Counters.CounterType.Print);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.7", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.29", _printerDevice);
            // Print and copy totals are the sum of their color and mono reads.
            counter.Total = counter.Color + counter.Mono;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(Counters.CounterType.Fax);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.71", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);
            
            counter = new Counter(Counters.CounterType.Copy);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.103.20.25", _printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.103.20.3", _printerDevice);
            counter.Total = counter.Color + counter.Mono;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(Counters.CounterType.SCAN);
            var scan1 = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.102.20.11", _printerDevice);
            var scan2 = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.102.20.12", _printerDevice);
            // The scan total is the sum of two separate reads.
            counter.Total = scan1+scan2;
            Statistic.AddCounter(_printerDevice, counter);
        }

        /// <summary>
        /// Only the base supply load runs; no extra status is read here.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }
    }
}
