/*
 * Reads statistics for the Lexmark X364dn. Supplies come from the base Lexmark logic. Counters are
 * loaded by a new LexmarkX656de reader built on the same device.
 */
using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    public class LexmarkX364dn : LexmarkStatistics
    {
        public LexmarkX364dn(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }

        public override void LoadCountersList()
        {
            new LexmarkX656de(_printerDevice).LoadCountersList();
        }
    }
}
