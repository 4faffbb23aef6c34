/*
 * Uses the base counter loading, then drops the first TotalScanDocument counter from the device's
 * list; everything else comes from EpsonStatistics.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels
{
    class EpsonM100 : EpsonStatistics
    {
        public EpsonM100(PrinterDevice printer)
        {
            _printerDevice = printer;
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();

            foreach (var contador in _printerDevice.CountersList)
            {
                // Breaking right after Remove keeps the foreach from resuming over the changed
                // list, which would throw.
                if (contador.Type == CounterType.TotalScanDocument)
                {
                    _printerDevice.CountersList.Remove(contador);
                    break;
                }
            }
        }
    }
}
