/*
 * Sets one colour Ricoh model's capabilities as present. Counters are merged from two loaders,
 * RicohDefaultEngine and then RicohA3FullColor, and both write to the same device list.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    using tormeTro.Host.Business;
    using tormeTro.Host.Business.Counters;
    using System;

    public class RicohAficioMPC3502 : RicohStatistics
    {
        public RicohAficioMPC3502(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void LoadCountersList()
        {
            new RicohDefaultEngine(_printerDevice).LoadCountersList();
            new RicohA3FullColor(_printerDevice).LoadCountersList();

            // Total is recomputed only for the first Print counter found. For example, Mono 800
            // and Color 200 give 1000. The return ends the loop, so any later Print counter keeps
            // its loaded Total.
            foreach (Counter c in _printerDevice.CountersList)
            {
                if (c.Type == CounterType.Print)
                {
                    c.Total = c.Mono + c.Color;
                    return;
                }
            }
        }

    }
}
