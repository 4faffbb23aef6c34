/*
 * Reads one general page count over SNMP through the inherited OIDGeneral and records it twice for
 * the device: as a Page counter, and as a Total counter whose Total and Mono both equal that
 * reading. Supplies come unchanged from JalrovikStatistics.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    public class Jalrovik3900DN : JalrovikStatistics
    {
        public Jalrovik3900DN(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            Counter counter = new Counter(CounterType.Page);
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            Counter mono = new Counter(CounterType.Total);
            mono.Total = counter.Total;
            mono.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, mono);
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }
    }
}
