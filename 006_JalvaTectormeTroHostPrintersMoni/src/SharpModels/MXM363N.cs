/*
 * Sets this model's capability flags to fixed values instead of querying them: copier, duplex and
 * scan are set true, fax and colour false. Counters are loaded by a new SharpDefaultEngine on the
 * same device, and supplies by the inherited base method.
 */
using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SharpModels
{
    public class MXM363N : SharpStatistics
    {
        public MXM363N(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsFax()
        {
            // Set to false without any query.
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

        public override void LoadCountersList()
        {
            // A fresh engine is built on each call, sharing only the device object.
            new SharpDefaultEngine(_printerDevice).LoadCountersList();
        }
    }
}
