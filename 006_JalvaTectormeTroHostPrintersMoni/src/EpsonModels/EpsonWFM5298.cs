/*
 * Epson model statistics that hand serial number, firmware, supplies and counters to one default
 * engine built in the constructor. After counters load, the engine's Black counters are relabelled
 * as Pages.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels
{
    public class EpsonWFM5298 : EpsonStatistics
    {
        /// <summary>
        /// Created once per instance over the same device, so every override reads through one
        /// shared engine.
        /// </summary>
        private EpsonDefaultEngine epsonDefaultEngine;

        public EpsonWFM5298(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
            epsonDefaultEngine = new EpsonDefaultEngine(_printerDevice);
        }

        public override string GetSerialNumber()
        {
            return epsonDefaultEngine.GetSerialNumber();
        }

        public override string GetFirmwareVersion()
        {
            return epsonDefaultEngine.GetFirmwareVersion();
        }

        public override void LoadSuppliesList()
        {
            epsonDefaultEngine.LoadSuppliesList();
        }

        public override void LoadCountersList()
        {
            epsonDefaultEngine.LoadCountersList();

            // Every Black counter is retyped, not only the first, and counter values stay as the
            // engine read them.
            foreach (var counter in _printerDevice.CountersList)
                if (counter.Type == CounterType.Black)
                    counter.Type = CounterType.Pages;
        }
    }
}
