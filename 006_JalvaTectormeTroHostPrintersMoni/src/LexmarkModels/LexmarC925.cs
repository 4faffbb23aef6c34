/*
 * Counters for this model come from LexmarkC2132's counter loading, which passes straight through
 * to the LexmarkStatistics implementation; supplies and everything else are inherited unchanged.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    internal class LexmarC925 : LexmarkStatistics
    {
        public LexmarC925(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            // The helper gets the same device, so any counters it loads are written onto this
            // printer's own CountersList.
            var xclassSnmpAdapter = new LexmarkC2132(_printerDevice);
            xclassSnmpAdapter.LoadCountersList();
        }

    }
}
