/*
 * Statistics reader for another model that keeps the device, replaces its counters with an empty
 * list without querying anything, and leaves supply loading to the base class.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    internal class LexmarkPro800Pro900 : LexmarkStatistics
    {
        public LexmarkPro800Pro900(PrinterDevice printerDevice)
            : base()
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            _printerDevice.CountersList = new List<Host.Business.Counters.Counter>();
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }
    }
}
