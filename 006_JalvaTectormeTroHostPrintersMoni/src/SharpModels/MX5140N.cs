/*
 * Model class that delegates counter loading to a new SharpDefaultEngine and reports duplex as a
 * fixed true. All other capability, supply and firmware behaviour is inherited from
 * SharpStatistics.
 */
using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SharpModels
{
    class MX5140N : SharpStatistics
    {
        public MX5140N(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            SharpDefaultEngine engine = new SharpDefaultEngine(_printerDevice);
            engine.LoadCountersList();
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }
    }
}
