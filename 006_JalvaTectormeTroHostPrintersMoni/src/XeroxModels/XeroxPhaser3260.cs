/*
 * Reuses the base Xerox counter and supply loading and then adjusts the results: every Life
 * counter has its Mono and Color parts zeroed, and the first supply typed FuserKit is relabelled
 * as black Ink.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    class XeroxPhaser3260 : XeroxStatistics
    {
        public XeroxPhaser3260(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }
        public override void LoadCountersList()
        {
            base.LoadCountersList();
            foreach (Counter tmpCounter in _printerDevice.CountersList)
            {
                if (tmpCounter.Type == CounterType.Life)
                {
                    tmpCounter.Color = 0;
                    tmpCounter.Mono = 0;
                }
            }
        }
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply tmpSupply in _printerDevice.SuppliesList)
            {
                // The break stops after the first FuserKit supply, so any later one keeps its
                // type.
                if (tmpSupply.Type == SupplyType.FuserKit)
                {
                    tmpSupply.Type = SupplyType.Ink;
                    tmpSupply.ColorantValue = "Black";
                    break;
                }
            }
        }
    }
}
