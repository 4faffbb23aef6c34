/*
 * Model profile that uses the base counter loader and then copies each print total into the mono
 * field.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    using JalvaTec.Core.Net.Protocols.SNMP;
    using JalvaTec.tormeTro.Host.Business;
    using JalvaTec.tormeTro.Host.Business.Counters;

    internal class IR1023 : CanonStatistics
    {
        public IR1023(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();

            // Example: a PrintsTotal counter with Total 12000 ends with Mono 12000. Color is not
            // changed, and other counter types are left as loaded.
            foreach (var item in _printerDevice.CountersList)
            {
                if (item.Type == CounterType.PrintsTotal)
                {
                    item.Mono = item.Total;
                }
            }
        }
    }
}
