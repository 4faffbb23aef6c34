/*
 * Reuses the base supply list with every MaxCapacity forced to -2, and replaces the base counters
 * with two read directly over SNMP.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    class HPOfficejetPro8500A909a : HPStatistics
    {

        public HPOfficejetPro8500A909a(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply sup in _printerDevice.SuppliesList)
            {
                sup.MaxCapacity = -2;
            }
        }

        public override void LoadCountersList()
        {
            Counter counter = new Counter();
            counter = new Counter(CounterType.CounterTotalImpressions);
            // The total-impressions counter holds only a Total, read from the inherited
            // OIDGeneral.
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            // Total, Mono and Color come from three separate reads, so Total is not derived from
            // the other two and need not equal their sum.
            counter = new Counter(CounterType.PagesPrinted);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.2.5.0", _printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.2.6.0", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.2.7.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);
        }
    }
}
