/*
 * Describes one model reported as copier, fax, scanner and duplex but not color, using fixed flags
 * on _printerDevice. Firmware is a single SNMP read, and counter loading is passed to a
 * CanonLBPEngine built on the same device.
 */
using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    internal class CanonMF440 : CanonStatistics
    {
        public CanonMF440(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override string GetFirmwareVersion()
        {
            // There is no try/catch here, so an exception from the read, or ToString on a null
            // reply, reaches the caller.
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.1602.1.1.1.4.0", _printerDevice).ToString();
        }
        
        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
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
            new CanonLBPEngine(_printerDevice).LoadCountersList();
        }
    }
}
