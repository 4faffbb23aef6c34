using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    /// <summary>
    /// Jalrovik ECOSYS P3055dn reader. It adds a print counter and an ID card counter, each with
    /// Total equal to Mono.
    /// </summary>
    internal class JalrovikEcoSysP3055dn : JalrovikStatistics
    {
        public JalrovikEcoSysP3055dn(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();

            Counter count = new Counter(CounterType.Print);
            // The chained assignment reads the device only once and sets Mono and Total to the
            // same value.
            count.Total = count.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.5.1.1.3.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, count);

            // Add new counter from id cards
            Counter idCount = new Counter(CounterType.IdCards);
            idCount.Total = idCount.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.5.1.1.2.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, idCount);
        }
    }
}
