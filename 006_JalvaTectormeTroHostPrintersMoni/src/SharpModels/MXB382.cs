/*
 * Model class whose capability flags are constants rather than device queries: copier, duplex and
 * scan are true, while fax and colour are false. Counters are loaded by a new SharpDefaultEngine
 * over the same device, and supplies and firmware come from SharpStatistics unchanged.
 */
using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SharpModels
{
    class MXB382 : SharpStatistics
    {
        public MXB382(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            SharpDefaultEngine engine = new SharpDefaultEngine(_printerDevice);
            engine.LoadCountersList();
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = false;
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = false;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }
    }
}
