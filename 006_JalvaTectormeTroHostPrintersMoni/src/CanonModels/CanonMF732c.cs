/*
 * Model profile for a colour copier with fax, scan and duplex. Firmware is read from SNMP, and
 * counters are delegated wholly to CanonLBPEngine over the same PrinterDevice.
 */
using JalvaTec.Core.Net.Protocols.SNMP;
using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    public class CanonMF732c : CanonStatistics
    {
        public CanonMF732c(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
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
            _printerDevice.IsColor = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        public override string GetFirmwareVersion()
        {
            // The read is unguarded, so a failing SNMP query throws out of this method instead of
            // returning an empty string.
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.1602.1.1.1.4.0", _printerDevice).ToString();
        }

        public override void LoadCountersList()
        {
            // Only the engine fills the counter list; nothing is added or adjusted afterwards.
            new CanonLBPEngine(_printerDevice).LoadCountersList();
        }

    }
}
