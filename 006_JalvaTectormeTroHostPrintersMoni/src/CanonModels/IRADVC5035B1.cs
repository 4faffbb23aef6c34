/*
 * Uses the base supply lookup and sets every returned supply's MaxCapacity to -2. Counters come
 * from a fresh CanonDefaultEngine2 on the same device.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    internal class IRADVC5035B1 : CanonStatistics
    {
        string _urlDeviceStatistics;
        public IRADVC5035B1(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
            _urlDeviceStatistics = "http://" + _printerDevice.IpAddressResolved + "/dcounter.cgi?";
        }
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            // Runs after the base call, so it overrides the capacity on every entry that call left
            // in SuppliesList.
            foreach (var item in _printerDevice.SuppliesList)
            {
                item.MaxCapacity = -2;
            }
        }

        public override void LoadCountersList()
        {
            new CanonDefaultEngine2(_printerDevice).LoadCountersList();
        }

    }
}
