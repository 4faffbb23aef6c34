/*
 * Adds one total page counter, read as a single SNMP integer, after the base class has loaded its
 * counters for this model.
 */
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels {
    public class LexmarkE360dn : LexmarkStatistics {

        public LexmarkE360dn(tormeTro.Host.Business.PrinterDevice printerDevice) {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList() {
            base.LoadCountersList();
            var counter = new Counter(CounterType.Total);
            // The Counter is filled before it is handed to Statistic.AddCounter along with the
            // device it belongs to.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.2.1.5.2.0", _printerDevice);

            Statistic.AddCounter(_printerDevice,counter);
        }
    }
}
