/*
 * Builds two counters for this model from SNMP reads and passes each to Statistic.AddCounter for
 * the device: a Page counter from the inherited OIDGeneral, and a Total counter from a
 * model-specific OID that is counted wholly as mono. Supplies are left to JalrovikStatistics.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    public sealed class Jalrovik9130DN : JalrovikStatistics
    {
        public Jalrovik9130DN(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            Counter counter = new Counter(CounterType.Page);
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            // The variable is reused, so the Page counter is added before it is replaced.
            counter = new Counter(CounterType.Total);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.43.10.1.1.8.1.1", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }
    }
}
