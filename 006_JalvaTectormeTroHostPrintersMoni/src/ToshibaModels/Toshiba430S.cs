/*
 * Supplies come from the inherited ToshibaStatistics behaviour, while counters are read by running
 * LexmarkX656de's LoadCountersList against the same device.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.ToshibaModels
{
    public class Toshiba430S : ToshibaStatistics
    {
        public Toshiba430S(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            new LexmarkX656de(_printerDevice).LoadCountersList();
        }
    }
}
